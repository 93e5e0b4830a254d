// SimpleCalendar: draws one month (0 to 11) into an element, marking today, Saturdays, Sundays and holidays.
function drawSimpleCalendar(objElement, intYear, intMonth) {
	var strToday = new Date().toDateString();
	var strHtml = '<table class="simplecalendar"><caption>' + intYear + "年 " + (intMonth + 1) + "月</caption><tr>";
	for (var i = 0; i < 7; i++) {
		strHtml += "<th>" + "日月火水木金土".charAt(i) + "</th>";
	}
	strHtml += "</tr><tr>";
	for (i = new Date(intYear, intMonth, 1).getDay(); i > 0; i--) {
		strHtml += "<td></td>";
	}
	var intDays = new Date(intYear, intMonth + 1, 0).getDate();
	for (var intDay = 1; intDay <= intDays; intDay++) {
		var objDate = new Date(intYear, intMonth, intDay);
		var strHoliday = getHolidayName(objDate);
		var strClass = ["sunday", "", "", "", "", "", "saturday"][objDate.getDay()];
		if (strHoliday) {
			strClass += " holiday";
		}
		if (objDate.toDateString() == strToday) {
			strClass += " today";
		}
		if (objDate.getDay() == 0 && intDay > 1) {
			strHtml += "</tr><tr>";
		}
		strHtml += '<td class="' + strClass + '" title="' + strHoliday + '">' + intDay + "</td>";
	}
	objElement.innerHTML = strHtml + "</tr></table>";
}
