<%@ Page Language="C#" MasterPageFile="~/bid/bid.master" AutoEventWireup="true" CodeBehind="Bid_New.aspx.cs" Inherits="bid.bid.Bid_New" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <h3>投标项目</h3>
    <p>可选：城市 <asp:Label ID="lbl_city" runat="server" />；阶段 <asp:Label ID="lbl_stepname" runat="server" />；区域 <asp:Label ID="lbl_projarea" runat="server" />；
        投标单位 <asp:Label ID="lbl_bidcompany" runat="server" />；资质 <asp:Label ID="lbl_projmgrcer" runat="server" /></p>
    <asp:Panel ID="pnl_rotate" runat="server" ClientIDMode="Static">
        GUID：<asp:TextBox ID="guid" runat="server" ClientIDMode="Static" /><br />
        录入人ID：<asp:TextBox ID="opuid" runat="server" ClientIDMode="Static" /><br />
        录入部门：<asp:TextBox ID="opname" runat="server" ClientIDMode="Static" /><br />
        项目编号：<asp:TextBox ID="projcode" runat="server" ClientIDMode="Static" /><br />
        项目名称：<asp:TextBox ID="projname" runat="server" ClientIDMode="Static" /><br />
        分类：<asp:TextBox ID="fm" runat="server" ClientIDMode="Static" /><br />
        预算(万元)：<asp:TextBox ID="budget" runat="server" ClientIDMode="Static" /><br />
        保证金(万元)：<asp:TextBox ID="bzjmoney" runat="server" ClientIDMode="Static" /><br />
        工期：<asp:TextBox ID="days" runat="server" ClientIDMode="Static" /><br />
        面积：<asp:TextBox ID="km" runat="server" ClientIDMode="Static" /><br />
        项目类型：<asp:DropDownList ID="projtypes" runat="server" ClientIDMode="Static" /><br />
        评价方法：<asp:DropDownList ID="bidmethod" runat="server" ClientIDMode="Static" /><br />
        城市：<asp:TextBox ID="city" runat="server" ClientIDMode="Static" /><br />
        阶段：<asp:TextBox ID="stepname" runat="server" ClientIDMode="Static" /><br />
        区域限定：<asp:TextBox ID="bidarealimit" runat="server" ClientIDMode="Static" /><br />
        报名开始：<asp:TextBox ID="startdate" runat="server" ClientIDMode="Static" /><br />
        报名结束：<asp:TextBox ID="enddate" runat="server" ClientIDMode="Static" /><br />
        地址：<asp:TextBox ID="address" runat="server" ClientIDMode="Static" /><br />
        投标状态：<asp:TextBox ID="bidstatus" runat="server" ClientIDMode="Static" /><br />
        投标单位：<asp:TextBox ID="bidcompany" runat="server" ClientIDMode="Static" /><br />
        联系人：<asp:TextBox ID="pcontactname" runat="server" ClientIDMode="Static" /><br />
        联系电话：<asp:TextBox ID="pcontacttel" runat="server" ClientIDMode="Static" /><br />
        联系邮箱：<asp:TextBox ID="pcontactemail" runat="server" ClientIDMode="Static" /><br />
        开标日期：<asp:TextBox ID="biddate" runat="server" ClientIDMode="Static" /><br />
        开标地点：<asp:TextBox ID="bidplace" runat="server" ClientIDMode="Static" /><br />
        企业资质：<asp:TextBox ID="companycer" runat="server" ClientIDMode="Static" /><br />
        负责人资质：<asp:TextBox ID="projmgrcer" runat="server" ClientIDMode="Static" /><br />
        我方公司：<asp:TextBox ID="mycompany" runat="server" ClientIDMode="Static" /><br />
        项目经理：<asp:TextBox ID="projmgr" runat="server" ClientIDMode="Static" /><br />
        经理职称：<asp:TextBox ID="projmgrtitle" runat="server" ClientIDMode="Static" /><br />
        区域：<asp:TextBox ID="area" runat="server" ClientIDMode="Static" /><br />
        已交保证金：<asp:TextBox ID="is_bzj_give" runat="server" ClientIDMode="Static" /><br />
        已交金额：<asp:TextBox ID="givenmoney" runat="server" ClientIDMode="Static" /><br />
        已退保证金：<asp:TextBox ID="is_bzj_return" runat="server" ClientIDMode="Static" /><br />
        退还金额：<asp:TextBox ID="returnmoney" runat="server" ClientIDMode="Static" /><br />
    </asp:Panel>
    备注：<textarea id="note" rows="5" cols="60"><%= HttpUtility.HtmlEncode(_note) %></textarea><br />
    <asp:PlaceHolder ID="ph_add" runat="server" Visible="false"><input type="button" value="保存" onclick="save('add')" /></asp:PlaceHolder>
    <asp:PlaceHolder ID="ph_edit" runat="server" Visible="false"><input type="button" value="保存修改" onclick="save('edit')" /></asp:PlaceHolder>
    <asp:PlaceHolder ID="ph_restore" runat="server" Visible="false"><a href="../bid2/details.aspx?id=<%= HttpUtility.UrlEncode(id) %>">查看</a></asp:PlaceHolder>
    <script>
        function save(t) {
            var o = {}, els = document.getElementById('pnl_rotate').querySelectorAll('input,select');
            for (var i = 0; i < els.length; i++) o[els[i].name] = els[i].value;
            o.note = document.getElementById('note').value;
            var x = new XMLHttpRequest();
            x.open('POST', 'ajax/Bid_Handler.ashx?t=' + t);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onload = function () { if (/^\d+$/.test(x.responseText)) location.href = 'Bid_New.aspx?id=' + x.responseText; else alert(x.responseText); };
            x.send('obj1=' + encodeURIComponent(JSON.stringify(o)) + '&id=<%= HttpUtility.JavaScriptStringEncode(id) %>');
        }
    </script>
</asp:Content>
