// SimpleCalendar _WPQ_: draws the current month into this part's element once the page holds it.
window.addEventListener("load", function () {
	var objToday = new Date();
	drawSimpleCalendar(document.getElementById("simplecalendar_WPQ_"), objToday.getFullYear(), objToday.getMonth());
});
