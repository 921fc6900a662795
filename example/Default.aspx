<%@ Page Language="C#" %>
<%@ Register TagPrefix="ccl" Namespace="CustomControlsLib" Assembly="CustomControlsLib" %>
<!DOCTYPE html>
<html>
<head><title>CustomControlsLib</title></head>
<body>
    <form id="form1" runat="server">
        <ccl:WebCustomControl1 ID="Heading" runat="server" Text="<i>CustomControlsLib</i> & co" />
        <p>Required: <ccl:RequiredTextBox ID="Name" runat="server" /></p>
        <p>Percent: <ccl:TextBoxFixPercent ID="Percent" runat="server" /></p>
        <asp:Button ID="Send" runat="server" Text="Send" />
        <p>Sent: <%: Name.Text %></p>
    </form>
</body>
</html>
