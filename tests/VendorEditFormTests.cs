/*
 * Drives VendorEditForm through PosForm's btnVendor. OpenVendor arms a timer that types the id
 * into the InputDialog and presses OK, and optionally a second that acts on the loaded edit form,
 * then clicks the button. The timers fire inside the modal loops that the click starts, so each
 * act has run by the time OpenVendor returns and the test reads what it captured. Registration
 * reopens a vendor to read back what an earlier step saved. The expected texts rely on vendors 1
 * to 4 in the tests' data and on the server's gateway answers.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// VendorEditForm as PosForm opens it, for the vendors of the tests' data.
/// </summary>
public class VendorEditFormTests
{
    private static string Text(Form form, string control)
    {
        return Forms.Field<Control>(form, control).Text;
    }

    /// <summary>
    /// Asks the vendor id through PosForm's button, and acts on the dialog once Shown has loaded it.
    /// </summary>
    private static void OpenVendor(PosForm pos, string id, Action<VendorEditForm> act)
    {
        Forms.WhenReady<InputDialog>(d => true, d =>
        {
            d.InputBox.Text = id;
            Forms.Click(d, "btnOK");
        });
        if (act != null)
            Forms.WhenReady<VendorEditForm>(f => Forms.Field<Panel>(f, "loadingPanel") == null, act);
        Forms.Click(pos, "btnVendor");
    }

    private static string[] Registration(PosForm pos, string id)
    {
        string[] shown = null;
        OpenVendor(pos, id, f =>
        {
            shown = new[] { Text(f, "txtRegisterNumber"), Text(f, "txtMemberCode"), Forms.Field<Button>(f, "btnApprove").Visible.ToString() };
            f.Close();
        });
        return shown;
    }

    [Fact]
    public void ShownLoadsTheRegistrationAndItsLists()
    {
        PosForm pos = Forms.SignIn();
        using (Forms.MessageBoxes boxes = new Forms.MessageBoxes())
        {
            // No edit-form act is armed for id 99; the only thing observed is the single message
            // box.
            OpenVendor(pos, "99", null);
            Assert.Equal(new[] { "Registration saved. Please contact admin for approval." }, boxes.Texts);
        }
        string[] shown = null;

        OpenVendor(pos, "1", f =>
        {
            // The first three entries are each combo's items joined by commas; the rest are
            // control texts, in the order of the expected array below.
            shown = new[] { "cboBank", "cboBusiness", "cboCity" }.Select(c => string.Join(",", Forms.Field<ComboBox>(f, c).Items.Cast<object>()))
                .Concat(new[] { "txtTaxCode", "txtMerchantNumber", "cboBusiness", "cboCity", "cboDistrict", "lblStatus" }.Select(c => Text(f, c))).ToArray();
            f.Close();
        });

        Assert.Equal(new[] { "Vietcombank,MB Bank", "Tạp hóa,Nhà hàng", "Hà Nội,Hồ Chí Minh", "0100000001", "00000001", "Nhà hàng", "Hà Nội", "Ba Đình",
            "Hồ sơ đã được duyệt. Vui lòng nhận mã kích hoạt tại bước tiếp theo." }, shown);
        Assert.Equal("Vendor 1: nothing saved", Text(pos, "lblStatus"));

        // Without the gateway's business types the dialog closes by itself after the message.
        DataTable businessTypes = Forms.Field<DataSet>(Forms.Server, "data").Tables["business_types"];
        bool waiting = true;
        bool leftOpen = false;
        int ticksAfterMessage = 0;
        // With the table renamed, the server's business_types call throws and answers 500; the
        // finally restores the name so later tests get the list again.
        businessTypes.TableName = "business_types_unavailable";
        try
        {
            using (Forms.MessageBoxes boxes = new Forms.MessageBoxes())
            {
                // Shown goes on as soon as the message closes; still open a second later, it is
                // left open for good.
                Forms.WhenReady<VendorEditForm>(f => waiting && boxes.Texts.Count > 0 && f.DialogResult == DialogResult.None && ++ticksAfterMessage > 20, f =>
                {
                    leftOpen = true;
                    f.Close();
                });
                OpenVendor(pos, "1", null);
                waiting = false;
                Assert.Single(boxes.Texts);
            }
        }
        finally
        {
            businessTypes.TableName = "business_types";
        }

        Assert.False(leftOpen);
    }

    [Fact]
    public void ChoosingACityLoadsItsDistricts()
    {
        string[] districts = null;

        OpenVendor(Forms.SignIn(), "1", f =>
        {
            // The district list is read right after SelectedIndex is set, so the test expects the
            // change handler to fill it before the setter returns.
            Forms.Field<ComboBox>(f, "cboCity").SelectedIndex = 1;
            districts = Forms.Field<ComboBox>(f, "cboDistrict").Items.Cast<object>().Select(i => i.ToString()).ToArray();
            f.Close();
        });

        Assert.Equal(new[] { "Quận 1" }, districts);
    }

    [Fact]
    public void ApproveTakesTheRegisterNumberFromTheData()
    {
        PosForm pos = Forms.SignIn();
        DialogResult afterBadEmail = DialogResult.OK;
        using (Forms.MessageBoxes boxes = new Forms.MessageBoxes())
        {
            OpenVendor(pos, "2", f =>
            {
                TextBox email = Forms.Field<TextBox>(f, "txtEmail");
                string given = email.Text;
                // A bad address must leave the dialog open with DialogResult None and a message.
                // The original text is then restored and Approve pressed again, which saves and
                // closes it.
                email.Text = "not an e-mail";
                Forms.Click(f, "btnApprove");
                afterBadEmail = f.DialogResult;
                email.Text = given;
                Forms.Click(f, "btnApprove");
            });
            Assert.Equal(new[] { "Địa chỉ email không hợp lệ.", "Cập nhật hồ sơ đăng ký cửa hàng thành công." }, boxes.Texts);
        }

        Assert.Equal(DialogResult.None, afterBadEmail);
        Assert.Equal("Vendor 2: registration saved", Text(pos, "lblStatus"));
        // Register number and member code read back from the data, and btnApprove is hidden once
        // the vendor is approved.
        Assert.Equal(new[] { "DK2", "MC2", "False" }, Registration(pos, "2"));
    }

    [Fact]
    public void ApproveTakesTheRegisterNumberFromTheGateway()
    {
        PosForm pos = Forms.SignIn();
        using (new Forms.MessageBoxes())
        {
            // No business is chosen: the gateway is asked without one.
            OpenVendor(pos, "3", f => Forms.Click(f, "btnApprove"));
        }

        Assert.Equal("Vendor 3: registration saved", Text(pos, "lblStatus"));
        // The server numbers merchant requests for its whole life: the first gives id 100000 + 1
        // and vendor id MC1. This holds only if no earlier call in the same process posted to
        // gateway/merchants.
        Assert.Equal(new[] { "100001", "MC1", "False" }, Registration(pos, "3"));
    }

    [Fact]
    public void ActivateActivatesAProcessingVendor()
    {
        PosForm pos = Forms.SignIn();
        using (Forms.MessageBoxes boxes = new Forms.MessageBoxes())
        {
            // Vendor 4 is in processing, so Activate shows only its confirmation and saves the
            // registration.
            OpenVendor(pos, "4", f => Forms.Click(f, "btnActivate"));
            Assert.Equal(new[] { "Tài khoản đã được kích hoạt." }, boxes.Texts);
        }

        Assert.Equal("Vendor 4: registration saved", Text(pos, "lblStatus"));
    }
}
