// The holiday rules of SimpleCalendar's holiday library, run in node as the browser runs it.
const test = require("node:test");
const assert = require("node:assert");
const fs = require("fs");
const vm = require("vm");
vm.runInThisContext(fs.readFileSync(__dirname + "/../src/NorraRa.Sample.CalendarParts/sharepoint-factory-holidaylib.js", "utf8"));

test("2026: Monday holidays, fixed days, equinoxes, 振替休日, 国民の休日 and an ordinary day", () => {
	const days = [[1, 12, "成人の日"], [2, 23, "天皇誕生日"], [3, 20, "春分の日"], [5, 6, "振替休日"], [9, 21, "敬老の日"],
		[9, 22, "国民の休日"], [9, 23, "秋分の日"], [10, 12, "スポーツの日"], [6, 10, ""]];
	assert.deepStrictEqual(days.map(([month, day]) => [month, day, getHolidayName(new Date(2026, month - 1, day))]), days);
});
