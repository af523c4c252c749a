<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Bid_Para.aspx.cs" Inherits="bid.bid.Bid_Para" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>参数设置</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <div id="div_1" runat="server">
            <a class="<%= IsHover("bidtypes") %>" href="?types=bidtypes">项目类型</a>
            <a class="<%= IsHover("bidmethod") %>" href="?types=bidmethod">评价方法</a>
            <a class="<%= IsHover("city") %>" href="?types=city">城市</a>
            <a class="<%= IsHover("projmgrcer") %>" href="?types=projmgrcer">负责人资质</a>
            <a class="<%= IsHover("stepname") %>" href="?types=stepname">阶段</a>
            <a class="<%= IsHover("projarea") %>" href="?types=projarea">区域</a>
            <a class="<%= IsHover("bidcompany") %>" href="?types=bidcompany">投标单位</a>
        </div>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
            <asp:Panel ID="pnl_add" runat="server" Visible="false">
                名称：<asp:TextBox ID="txt_cat" runat="server" /> <asp:Button ID="txt_add" runat="server" Text="添加" OnClick="txt_add_Click" />
            </asp:Panel>
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataSourceID="SqlDataSource1" DataKeyNames="id">
                <Columns>
                    <asp:BoundField DataField="name" HeaderText="名称" />
                    <asp:BoundField DataField="orderid" HeaderText="排序" />
                    <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
                </Columns>
            </asp:GridView>
            <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
                SelectCommand="select id, name, orderid from bid_param where types=@types order by orderid, id"
                UpdateCommand="update bid_param set name=@name, orderid=@orderid where id=@id"
                DeleteCommand="delete from bid_param where id=@id" OnUpdated="SqlDataSource1_Changed" OnDeleted="SqlDataSource1_Changed">
                <SelectParameters><asp:QueryStringParameter Name="types" QueryStringField="types" DefaultValue="" Type="String" /></SelectParameters>
            </asp:SqlDataSource>
        </ContentTemplate></asp:UpdatePanel>
    </form>
</body>
</html>
