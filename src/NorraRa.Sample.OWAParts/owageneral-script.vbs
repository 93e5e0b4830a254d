' OWAGeneral _WPQ_: once the page has loaded, shows the chosen Outlook Web Access folder of the Exchange server in this part's frame.
Dim gstrOWAUrl_WPQ_
gstrOWAUrl_WPQ_ = "http://" & gstrServer & "/exchange/" & gstrQueryString

Sub showOWA_WPQ_()
	document.getElementById("owageneral_WPQ_").src = gstrOWAUrl_WPQ_
End Sub
window.attachEvent "onload", GetRef("showOWA_WPQ_")
' (WebPartResource closes the block on this line) 