<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="process.aspx.cs" Inherits="bid.bid.process" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>投标进度</title></head>
<body>
<form id="form1" runat="server">
<p>日期 <asp:TextBox ID="txt_date" runat="server" /></p>
<p>经办人 <asp:TextBox ID="txt_name" runat="server" /></p>
<p>阶段 <asp:DropDownList ID="ddl_procstep" runat="server" /></p>
<p>结果 <asp:DropDownList ID="dd_result" runat="server" /></p>
<p>进度 <asp:RadioButtonList ID="ddl_per" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
    <asp:ListItem>10</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>80</asp:ListItem><asp:ListItem>100</asp:ListItem>
</asp:RadioButtonList><asp:RequiredFieldValidator ID="fr" runat="server" ControlToValidate="ddl_per" ErrorMessage="请选择进度" /></p>
<p>备注 <asp:TextBox ID="txt_note" runat="server" TextMode="MultiLine" /></p>
<asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
</form>
</body>
</html>
