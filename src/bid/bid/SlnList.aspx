<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/bid/bid.master" CodeBehind="SlnList.aspx.cs" Inherits="bid.bid.SlnList" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <p>
        <asp:DropDownList ID="ddl_projtypes" runat="server" AutoPostBack="true" AppendDataBoundItems="true" OnSelectedIndexChanged="ddl_projtypes_SelectedIndexChanged"><asp:ListItem Value="">项目类型</asp:ListItem></asp:DropDownList>
        项目名称：<asp:TextBox ID="txt_projname" runat="server" /> 负责人：<asp:TextBox ID="txt_projmgrname" runat="server" />
        建造师：<asp:TextBox ID="txt_builder" runat="server" /> 中标单位：<asp:TextBox ID="txt_bicompany" runat="server" />
        <asp:Button ID="Button3" runat="server" Text="查询" OnClick="postback_Click" />
        <asp:Button ID="rpt_export" runat="server" Text="导出Excel" OnClick="rpt_export_Click" />
    </p>
    <asp:RadioButtonList ID="rbl_price" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="ddl_price_SelectedIndexChanged">
        <asp:ListItem Value="">全部余款</asp:ListItem><asp:ListItem Value="0-100000">10万以下</asp:ListItem><asp:ListItem Value="100000-1000000">10万-100万</asp:ListItem><asp:ListItem Value="1000000-1000000000">100万以上</asp:ListItem>
    </asp:RadioButtonList>
    <asp:CheckBoxList ID="cbl_types" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate><table id="list"><tr><th>ID</th><th>项目名称</th><th>项目负责人</th><th>建造师</th><th>中标单位</th><th>中标金额</th><th>余款</th><th>审计</th><th>中标通知书</th><th>投标保证金</th><th>履约保证金</th><th>投标电子版</th><th>施工合同</th><th>竣工图</th><th>竣工资料</th><th>竣工结算</th><th>审计报告</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
        <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# Eval("projname") %></td><td><%# Eval("projmgrname") %></td><td><%# Eval("builder") %></td><td><%# Eval("bidcompany") %></td><td><%# Eval("bidprice") %></td><td><%# Eval("remainprice") %></td><td><%# Eval("auditprice") %></td><td><%# GetStatus(Eval("is_bid_doc_get")) %></td><td><%# GetStatus(Eval("is_bzj_return")) %></td><td><%# GetStatus(Eval("is_agree_money_return")) %></td><td><%# GetStatus(Eval("is_bid_edoc_get")) %></td><td><%# GetStatus(Eval("is_contract_get")) %></td><td><%# GetStatus(Eval("is_jgpic_get")) %></td><td><%# GetStatus(Eval("is_jgdoc_get")) %></td><td><%# GetStatus(Eval("is_jgmoney_finished")) %></td><td><%# GetStatus(Eval("is_audit_doc_get")) %></td></tr></ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
</asp:Content>
