<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ExcelTemplate_Detail.aspx.cs" Inherits="quote.Admin.ExcelTemplate_Detail" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>模板列</title></head>
<body>
    <form id="form1" runat="server">
        <table id="cols">
            <tr><th>字段</th><th>Excel 列名</th><th>使用</th><th>必填</th></tr>
            <asp:Repeater ID="rpt_cols" runat="server">
                <ItemTemplate>
                    <tr><td><asp:Label ID="name" runat="server" Text='<%# Eval("name") %>' /></td>
                        <td><asp:TextBox ID="colexcelname" runat="server" Text='<%# Eval("colexcelname") %>' /></td>
                        <td><asp:TextBox ID="txt_isuse" runat="server" Text='<%# Eval("isuse") %>' /></td>
                        <td><asp:TextBox ID="txt_req" runat="server" Text='<%# Eval("req") %>' /></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p><asp:Button ID="btn_save" runat="server" Text="保存并生成模板" OnClick="btn_save_Click" />
            <asp:Button ID="Button1" runat="server" Text="删除设置" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>
