<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="new_bid.aspx.cs" Inherits="bid.bid.New_Bid" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>投标</title><script>function restore(f) { document.getElementById("files").textContent = f.split("$").filter(Boolean).map(function (x) { return x.split("|")[2]; }).join(" "); }</script></head>
<body>
<form id="form1" runat="server">
<asp:HiddenField ID="hf_randid" runat="server" />
<table>
<tr><td>项目名称</td><td><asp:TextBox ID="txt_projname" runat="server" /><asp:RequiredFieldValidator ID="rf_projname" runat="server" ControlToValidate="txt_projname" ErrorMessage="请输入项目名称" /></td></tr>
<tr><td>保证金已交</td><td><asp:CheckBox ID="cb_is_bzj_give" runat="server" /></td></tr>
<tr><td>投标保证金</td><td><asp:TextBox ID="txt_bidbzjmoney" runat="server" /></td></tr>
<tr><td>项目预算</td><td><asp:TextBox ID="txt_maxmoney" runat="server" /></td></tr>
<tr><td>工期</td><td><asp:TextBox ID="txt_days" runat="server" /></td></tr>
<tr><td>面积</td><td><asp:TextBox ID="txt_km" runat="server" /></td></tr>
<tr><td>项目类型</td><td><asp:DropDownList ID="ddl_projtypes" runat="server" /><asp:RequiredFieldValidator ID="rf1" runat="server" ControlToValidate="ddl_projtypes" ErrorMessage="请选择项目类型" /></td></tr>
<tr><td>评价方法</td><td><asp:DropDownList ID="ddl_bidmethod" runat="server" /><asp:RequiredFieldValidator ID="rf2" runat="server" ControlToValidate="ddl_bidmethod" ErrorMessage="请选择评价方法" /></td></tr>
<tr><td>投标区域限定</td><td><asp:TextBox ID="txt_bidarealimit" runat="server" /><asp:Label ID="lbl_bidarealimit" runat="server" /></td></tr>
<tr><td>阶段</td><td><asp:TextBox ID="txt_stepname" runat="server" /><asp:Label ID="lbl_stepname" runat="server" /></td></tr>
<tr><td>报名开始</td><td><asp:TextBox ID="txt_startdate" runat="server" /><asp:DropDownList ID="ddl_starttime" runat="server" /></td></tr>
<tr><td>报名结束</td><td><asp:TextBox ID="txt_enddate" runat="server" /><asp:DropDownList ID="ddl_endtime" runat="server" /></td></tr>
<tr><td>投标单位</td><td><asp:TextBox ID="txt_bidcompany" runat="server" /><asp:Label ID="lbl_bidcompany" runat="server" /></td></tr>
<tr><td>联系人</td><td><asp:TextBox ID="txt_pcontactname" runat="server" /></td></tr>
<tr><td>联系电话</td><td><asp:TextBox ID="txt_pcontacttel" runat="server" /></td></tr>
<tr><td>联系邮箱</td><td><asp:TextBox ID="txt_pcontactemail" runat="server" /></td></tr>
<tr><td>开标日期</td><td><asp:TextBox ID="txt_biddate" runat="server" /><asp:DropDownList ID="ddl_bidtime" runat="server" /></td></tr>
<tr><td>开标地点</td><td><asp:TextBox ID="txt_bidplace" runat="server" /></td></tr>
<tr><td>项目区域</td><td><asp:TextBox ID="txt_projarea" runat="server" /><asp:Label ID="lbl_projarea" runat="server" /></td></tr>
<tr><td>地址</td><td><asp:TextBox ID="txt_address" runat="server" /></td></tr>
<tr><td>企业资质</td><td><asp:TextBox ID="txt_companycer" runat="server" /></td></tr>
<tr><td>负责人资质</td><td><asp:TextBox ID="txt_projmgrcer" runat="server" /><asp:Label ID="lbl_projmgrcer" runat="server" /></td></tr>
<tr><td>项目负责人</td><td><asp:TextBox ID="txt_projmgrname" runat="server" /></td></tr>
<tr><td>其他要求</td><td><asp:TextBox ID="txt_companyotherrequire" runat="server" /></td></tr>
<tr><td>链接</td><td><asp:TextBox ID="txt_link" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:TextBox ID="txt_note" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<p>附件：<span id="files"></span></p>
<asp:Button ID="submits" runat="server" Text="提交" OnClick="submits_Click" />
<asp:Button ID="save" runat="server" Text="存草稿" OnClick="save_Click" />
</form>
</body>
</html>
