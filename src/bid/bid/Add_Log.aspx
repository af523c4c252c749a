<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Add_Log.aspx.cs" Inherits="bid.bid.Add_Log" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>跟进记录</title></head>
<body>
    <form id="form1" runat="server">
        <p>日期：<asp:TextBox ID="txt_date" runat="server" /></p>
        <p>跟进人：<asp:TextBox ID="txt_name" runat="server" /></p>
        <p>结果：<asp:DropDownList ID="dd_result" runat="server">
            <asp:ListItem>电话沟通</asp:ListItem>
            <asp:ListItem>上门拜访</asp:ListItem>
            <asp:ListItem>其他</asp:ListItem>
        </asp:DropDownList></p>
        <p>内容：<asp:TextBox ID="txt_note" runat="server" TextMode="MultiLine" /></p>
        <asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
    </form>
</body>
</html>
