<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BidMgr.aspx.cs" Inherits="bid.bid.BidMgr" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>投标管理</title>
    <script>function InitClick() { }</script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <p>近期开标：<asp:Label ID="tip3" runat="server" /></p>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            ID：<asp:TextBox ID="txt_id" runat="server" />
            项目名称：<asp:TextBox ID="txt_projname" runat="server" />
            <asp:DropDownList ID="ddl_year" runat="server" AutoPostBack="true" OnSelectedIndexChanged="search"><asp:ListItem Value="">年份</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddl_projtypes" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="search"><asp:ListItem Value="">项目类型</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddl_bzj" runat="server" AutoPostBack="true" OnSelectedIndexChanged="search">
                <asp:ListItem Value="">保证金</asp:ListItem><asp:ListItem Value="1">已交</asp:ListItem><asp:ListItem Value="0">未交</asp:ListItem><asp:ListItem Value="-1">不交</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddl_isth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="search">
                <asp:ListItem Value="">是否退还</asp:ListItem><asp:ListItem Value="1">已退</asp:ListItem><asp:ListItem Value="0">未退</asp:ListItem><asp:ListItem Value="-1">不退</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddl_isbid" runat="server" AutoPostBack="true" OnSelectedIndexChanged="search">
                <asp:ListItem Value="">是否中标</asp:ListItem><asp:ListItem Value="1">中标</asp:ListItem><asp:ListItem Value="0">未开标</asp:ListItem><asp:ListItem Value="-1">未中</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="Button1" runat="server" Text="查询" OnClick="btn_search_Click" />
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
            <p>项目总额 <asp:Label ID="lbl_totalmoney" runat="server" />，中标金额 <asp:Label ID="lbl_bidmoney" runat="server" />，
                项目数 <asp:Label ID="lbl_totalcount" runat="server" />，中标 <asp:Label ID="lbl_bidcount" runat="server" />，未开标 <asp:Label ID="lbl_waitbidcount" runat="server" />，
                保证金 <asp:Label ID="lbl_totalbidbzjmoney" runat="server" />，已退 <asp:Label ID="lbl_returnbzjmoney" runat="server" />，未退 <asp:Label ID="lbl_unreturnbzjmoney" runat="server" /></p>
            <p>
                <asp:LinkButton ID="lb_del" runat="server" Text="删除" OnClick="btndelete_Click" OnClientClick="return confirm('确定删除吗？');" />
                <asp:LinkButton ID="lb_bzj" runat="server" Text="已交保证金" CommandArgument="given" OnClick="btn_bzj_Click" />
                <asp:LinkButton ID="lbl_unbzj" runat="server" Text="不交保证金" CommandArgument="ungiven" OnClick="btn_bzj_Click" />
                <asp:LinkButton ID="lbl_bzj_return" runat="server" Text="已退保证金" CommandArgument="return" OnClick="btn_bzjreturn_Click" />
                <asp:LinkButton ID="lbl_bzj_unreturn" runat="server" Text="不退保证金" CommandArgument="unreturn" OnClick="btn_bzjreturn_Click" />
                <asp:LinkButton ID="lb_bid_bid" runat="server" Text="中标" CommandArgument="bid" OnClick="btn_bid_Click" />
                <asp:LinkButton ID="lb_bid_unbid" runat="server" Text="未中" CommandArgument="unbid" OnClick="btn_bid_Click" />
                <asp:LinkButton ID="lb_bid_unknow" runat="server" Text="未开标" CommandArgument="unknow" OnClick="btn_bid_Click" />
            </p>
            <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
                <LayoutTemplate><table id="list"><tr><th></th><th>ID</th><th>项目名称</th><th>类型</th><th>预算</th><th>保证金</th><th>已交</th><th>已退</th><th>工期</th><th>面积</th><th>开标日期</th><th>阶段</th><th>中标</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
                <ItemTemplate>
                    <tr><td><input type="checkbox" name="hf_ids" value="<%# Eval("id") %>" /></td><td><%# Eval("id") %></td><td><%# Eval("projname") %></td><td><%# Eval("projtypes") %></td>
                        <td><%# Eval("maxmoney") %></td><td><%# Eval("bidbzjmoney") %></td><td><%# Eval("is_bzj_give") %></td><td><%# Eval("is_bzj_return") %></td><td><%# Eval("days") %></td><td><%# Eval("km") %></td>
                        <td><%# Eval("biddate", "{0:yyyy-MM-dd}") %></td><td><%# Eval("stepname") %></td><td><%# TipHelper.GetBid(Eval("isbid")) %></td></tr>
                </ItemTemplate>
            </asp:ListView>
            <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
                <Fields><asp:NumericPagerField /></Fields>
            </asp:DataPager>
        </ContentTemplate></asp:UpdatePanel>
    </form>
</body>
</html>
