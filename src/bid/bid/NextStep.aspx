<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NextStep.cs" Inherits="bid.bid.NextStep" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>提交审批</title></head>
<body>
    <form id="form1" runat="server">
        <h3>选择审批人</h3>
        <p>市场调研：<asp:DropDownList ID="ddl_sc" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">不需要</asp:ListItem></asp:DropDownList></p>
        <p>工程：<asp:DropDownList ID="ddl_gc" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">不需要</asp:ListItem></asp:DropDownList></p>
        <p>技术风险：<asp:DropDownList ID="ddl_js" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">不需要</asp:ListItem></asp:DropDownList></p>
        <p>财务成本：<asp:DropDownList ID="ddl_cw" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">不需要</asp:ListItem></asp:DropDownList></p>
        <p>总经理：<asp:DropDownList ID="ddl_zjl" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">不需要</asp:ListItem></asp:DropDownList></p>
        <p>董事长：<asp:DropDownList ID="ddl_dsz" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">不需要</asp:ListItem></asp:DropDownList></p>
        <p>留言：<asp:TextBox ID="txt_msg" runat="server" /></p>
        <asp:HiddenField ID="hf_uid" runat="server" />
        <asp:Button ID="btn_submit" runat="server" Text="提交审批" OnClick="btn_submit_Click" />
    </form>
</body>
</html>
