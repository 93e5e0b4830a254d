// SharePoint Factory holiday library: the national holidays of Japan under the law in force today.

var HolidayLibFixedDays = { "1/1": "元日", "2/11": "建国記念の日", "2/23": "天皇誕生日", "4/29": "昭和の日",
	"5/3": "憲法記念日", "5/4": "みどりの日", "5/5": "こどもの日", "8/11": "山の日", "11/3": "文化の日", "11/23": "勤労感謝の日" };
// month/week: the holidays on the Monday of that week of the month
var HolidayLibMondays = { "1/2": "成人の日", "7/3": "海の日", "9/3": "敬老の日", "10/2": "スポーツの日" };

// The name of the national holiday (国民の祝日) on that date, "" on other days.
function getNationalHolidayName(objDate) {
	var intYear = objDate.getFullYear(), intMonth = objDate.getMonth() + 1, intDay = objDate.getDate();
	var dblShift = 0.242194 * (intYear - 1980) - Math.floor((intYear - 1980) / 4);
	if (intMonth == 3 && intDay == Math.floor(20.8431 + dblShift)) {
		return "春分の日";
	}
	if (intMonth == 9 && intDay == Math.floor(23.2488 + dblShift)) {
		return "秋分の日";
	}
	var strMonday = objDate.getDay() == 1 ? HolidayLibMondays[intMonth + "/" + Math.ceil(intDay / 7)] : "";
	return strMonday || HolidayLibFixedDays[intMonth + "/" + intDay] || "";
}

// The name of the holiday on that date, 振替休日 and 国民の休日 included, "" on other days.
function getHolidayName(objDate) {
	var strName = getNationalHolidayName(objDate);
	if (strName) {
		return strName;
	}
	// 振替休日: a holiday on a Sunday makes the next day that is no holiday a holiday
	var objDay = new Date(objDate.getFullYear(), objDate.getMonth(), objDate.getDate() - 1);
	for (; getNationalHolidayName(objDay); objDay.setDate(objDay.getDate() - 1)) {
		if (objDay.getDay() == 0) {
			return "振替休日";
		}
	}
	// 国民の休日: a day between two national holidays
	if (getNationalHolidayName(new Date(objDate.getFullYear(), objDate.getMonth(), objDate.getDate() - 1))
		&& getNationalHolidayName(new Date(objDate.getFullYear(), objDate.getMonth(), objDate.getDate() + 1))) {
		return "国民の休日";
	}
	return "";
}
