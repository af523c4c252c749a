<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ExcelTemplate.aspx.cs" Inherits="quote.Admin.ExcelTemplate" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>导入模板</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="up1" runat="server">
            <ContentTemplate>
                <p>模板名称：<asp:TextBox ID="txt_excelname" runat="server" />
                    <asp:RequiredFieldValidator ID="rf1" runat="server" ControlToValidate="txt_excelname" ErrorMessage="请输入模板名称" />
                    数据表：<asp:DropDownList ID="ddl_tblname" runat="server" />
                    <asp:Button ID="txt_add" runat="server" Text="添加" OnClick="txt_add_Click" /></p>
                <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="id" HeaderText="编号" />
                        <asp:BoundField DataField="excelname" HeaderText="模板名称" />
                        <asp:BoundField DataField="tblname" HeaderText="数据表" />
                        <asp:HyperLinkField DataNavigateUrlFields="id" DataNavigateUrlFormatString="ExcelTemplate_Detail.aspx?id={0}" Text="设置列" />
                    </Columns>
                </asp:GridView>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
            SelectCommand="select id, excelname, tblname from excelTemplate order by id desc" />
    </form>
</body>
</html>
