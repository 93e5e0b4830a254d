<%@ Page Language="C#" %>
<%@ Import Namespace="Microsoft.SharePoint.WebPartPages" %>
<%@ Register TagPrefix="cal" Namespace="NorraRa.Sample.CalendarParts" Assembly="NorraRa.Sample.CalendarParts" %>
<%@ Register TagPrefix="owa" Namespace="NorraRa.Sample.OWAParts" Assembly="NorraRa.Sample.OWAParts" %>
<script runat="server">
	// SharePoint's tool pane: each tool part of the web part, under its title.
	void showToolParts(WebPart objPart, Control objPane) {
		foreach (ToolPart objToolPart in objPart.GetToolParts()) {
			objPane.Controls.Add(new LiteralControl("<h4>" + objToolPart.Title + "</h4>"));
			objPane.Controls.Add(objToolPart);
		}
	}
	void Page_Load(object objSender, EventArgs objArgs) {
		showToolParts(Calendar, CalendarToolPane);
		showToolParts(OWA, OWAToolPane);
	}
</script>
<html>
<head><meta charset="utf-8" /><title>NorraRa.Sample web parts</title></head>
<body>
<form runat="server">
	<h2>SimpleCalendar</h2>
	<cal:SimpleCalendar id="Calendar" runat="server"></cal:SimpleCalendar>
	<fieldset><legend>Tool pane</legend><asp:PlaceHolder id="CalendarToolPane" runat="server" /></fieldset>
	<h2>OWAGeneral</h2>
	<owa:OWAGeneral id="OWA" ExchangeServer="exchange.example" TargetFolder="予定表" runat="server"></owa:OWAGeneral>
	<fieldset><legend>Tool pane</legend><asp:PlaceHolder id="OWAToolPane" runat="server" /></fieldset>
</form>
</body>
</html>
