<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/bid/bid.master" CodeBehind="Sln_Analysis.aspx.cs" Inherits="bid.bid.Sln_Price" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <p>项目名称：<asp:TextBox ID="txt_projname" runat="server" /> 余款：<asp:TextBox ID="txt_remain1" runat="server" /> - <asp:TextBox ID="txt_remain2" runat="server" />
        <asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" /></p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate><table id="list"><tr><th>ID</th><th>项目名称</th><th>项目负责人</th><th>中标金额</th><th>余款</th><th>已付比例</th><th>第一次付款</th><th>第二次付款</th><th>第三次付款</th><th>第四次付款</th><th>第五次付款</th><th>第六次付款</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
        <ItemTemplate><tr data-pid="<%# Eval("id") %>"><td><%# Eval("id") %></td><td><%# Eval("projname") %></td><td><%# Eval("projmgrname") %></td><td><%# GetPrice(Eval("bidprice")) %></td><td><%# GetPrice(Eval("remainprice")) %></td><td><%# GetPer(Eval("bidprice"), Eval("remainprice")) %>%</td><td class="pay"><%# Eval("第一次付款") %></td><td class="pay"><%# Eval("第二次付款") %></td><td class="pay"><%# Eval("第三次付款") %></td><td class="pay"><%# Eval("第四次付款") %></td><td class="pay"><%# Eval("第五次付款") %></td><td class="pay"><%# Eval("第六次付款") %></td></tr></ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
    <script>
        // The six payment columns come empty from the page; each project's payments come from ajax_sln/sln_pay.aspx.
        Array.prototype.forEach.call(document.querySelectorAll('#list tr[data-pid]'), function (tr) {
            var x = new XMLHttpRequest();
            x.open('GET', 'ajax_sln/sln_pay.aspx?pid=' + tr.getAttribute('data-pid'));
            x.onload = function () {
                var p = x.responseText.split(';');
                Array.prototype.forEach.call(tr.querySelectorAll('td.pay'), function (td, i) { td.innerHTML = p[i] || ''; });
            };
            x.send();
        });
    </script>
</asp:Content>
