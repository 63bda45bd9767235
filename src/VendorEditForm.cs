/*
 * Loads one vendor's registration record, with the lookup lists it needs, into an editable dialog,
 * then sends the user's edits back and either obtains a register number or requests activation.
 * Load covers the form with a waiting panel, and Shown does the fetching and removes that panel
 * when it finishes. Every lookup table lives in the shared dataSet, and each combo box holds the
 * names of one table in row order, so a combo's SelectedIndex is also the row index used to read
 * that row's code. btnApprove_Click runs ValidateInput, SaveAccounts and SaveRegistration in that
 * order, then obtains a register number, and UpdateAuthorization records it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

public sealed class VendorEditForm : Form
{
	/// <summary>
	/// Becomes true only after btnApprove_Click or btnActivate_Click finishes every call it makes,
	/// so the caller can read it once the dialog has closed.
	/// </summary>
	public bool IsSaved = false; //registered status

	private System.ComponentModel.IContainer components;
	private Button btnClose;
	private Panel pnlBottom;
	/// <summary>
	/// SendData fills tables into this set by name, and Shown adds the city and district tables
	/// itself; every later lookup reads rows from here by table name.
	/// </summary>
	private DataSet dataSet = new DataSet();
	/// <summary>
	/// Must be set before the form is shown; it is turned into the "v"+id key for the fetch and
	/// update calls, so the default -1 would send "v-1".
	/// </summary>
	public int selectedVendorId = -1;

	private Button btnApprove;
	private TextBox txtRegisterNumber;
	private Label lblRegisterNumber;
	private Label lblType;
	private TextBox txtType;
	private Label lblTaxCode;
	private TextBox txtTaxCode;
	private Label lblName;
	private TextBox txtName;
	private Label lblLastName;
	private TextBox txtLastName;
	private ComboBox cboBusiness;
	private Label lblBusiness;
	private Label lblMerchantNumber;
	private TextBox txtMerchantNumber;
	private Label lblPhone;
	private TextBox txtPhone;
	private Label lblEmail;
	private TextBox txtEmail;
	private Label lblCity;
	private ComboBox cboCity;
	private Label lblDistrict;
	private ComboBox cboDistrict;
	private Label lblAddress;
	private RichTextBox txtAddress;
	private Label lblAccounts;
	private ComboBox cboBank;
	private TextBox txtAccountName;
	private TextBox txtAccountNumber;
	private Label lblBank;
	private Label lblAccountName;
	private Label lblAccountNumber;

	private TextBox txtAddressAccountNumber;
	private TextBox txtAddressAccountName;
	private ComboBox cboAddressBank;
	private TextBox txtBranchAccountNumber;
	private TextBox txtBranchAccountName;
	private ComboBox cboBranchBank;
	private Label lblPaymentAccountId;

	private TextBox txtPaymentAccountId;
	private TextBox txtPaymentAccountNumber;
	private Label lblPaymentAccountNumber;
	private TextBox txtPaymentAccountType;
	private Button btnActivate;
	private Label lblStatus;

	//Constant
	string bankTable = "vendor";
	/// <summary>
	/// These names are the keys for dataSet.Tables, so they must match the names passed to SendData
	/// and used by the lookups.
	/// </summary>
	string businessTable = "special_business";
	string cityTable = "cities";
	string districtTable = "districts";

	string pendingCity = string.Empty;
	/// <summary>
	/// When non-empty, cboCity_SelectedIndexChanged puts this text into cboDistrict after refilling
	/// the list, then clears it so it applies only once.
	/// </summary>
	string pendingDistrict = string.Empty;
	private Label lblStatusCaption;
	private Label lblMemberCode;
	private TextBox txtMemberCode;
	private Label lblNote;

	//UI
	Panel loadingPanel = new Panel();

	//Constructor
	public VendorEditForm()
	{
		// The designer code also wires the Load, Shown, Click and SelectedIndexChanged handlers,
		// so nothing else needs to register them.
		InitializeComponent();
	}

	/// <summary>
	/// The covering panel is sized to the form at load time and stays on top until the end of
	/// VendorEditForm_Shown disposes it.
	/// </summary>
	void VendorEditForm_Load(object sender, EventArgs e)
	{
		//Initial register
		loadingPanel.BackColor = System.Drawing.Color.LightGreen;
		loadingPanel.Left = 0;	
		loadingPanel.Top = 0;
		loadingPanel.Width = this.Width;
		loadingPanel.Height = this.Height;
		
		Label lblLoading = new Label();
		lblLoading.Text = "Checking registration. Please wait...";
		lblLoading.Parent = loadingPanel;
		// Integer centring; for a 500-pixel panel and a 23-pixel label, Top is (500-23)/2 = 238.
		lblLoading.Top = (loadingPanel.Height - lblLoading.Height) / 2;
		lblLoading.Left = (loadingPanel.Width - lblLoading.Width) / 2;
		// Setting Parent adds the panel to the form's Controls, and BringToFront lifts it above
		// the designer controls added earlier.
		loadingPanel.Parent = this;
		loadingPanel.BringToFront();
	} 

	/// <summary>
	/// Runs after the form is first painted, so the waiting panel is visible during the remote
	/// calls; each failed call sets DialogResult to Cancel, which closes the dialog once the
	/// handler returns.
	/// </summary>
	void VendorEditForm_Shown(object sender, EventArgs e)
	{
		//Prepair datatable
		DataTable cities = new DataTable(cityTable);
		// Both tables need the "code" and "name" columns, because the Select filters and the combo
		// fills read them by those names.
		cities.Columns.Add("code", typeof(string));
		cities.Columns.Add("name", typeof(string));
		dataSet.Tables.Add(cities);
		
		DataTable districts = new DataTable(districtTable);
		districts.Columns.Add("code", typeof(string));
		districts.Columns.Add("name", typeof(string));
		dataSet.Tables.Add(districts);

		//Get banks
		PosForm.ExecuteResult result = PosForm.SendData(dataSet, "banks", false, "default", bankTable, "fn_get_cities");
		if (!result.Succeeded)
		{
			DialogResult = DialogResult.Cancel;
			MessageBox.Show(this, result.ErrorMessage);
			return;
		}
		result = null;

		//Fill banks
		cboBank.Items.Clear(); cboAddressBank.Items.Clear();cboBranchBank.Items.Clear();
		// All three bank combos get the same names in the same order, so an index in any of them
		// points at the same bankTable row.
		foreach (DataRow bankRow in dataSet.Tables[bankTable].Rows)
		{						
			cboBank.Items.Add(bankRow["name"]);
			cboAddressBank.Items.Add(bankRow["name"]);
			cboBranchBank.Items.Add(bankRow["name"]);
		}

		//Get mcc code
		result = PosForm.SendData(dataSet, "special_businesses", false, "default", businessTable, "fn_get_special_businesses");
		if (!result.Succeeded)
		{
			DialogResult = DialogResult.Cancel;
			MessageBox.Show(this, result.ErrorMessage);
			return;
		}
		result = null;

		cboBusiness.Items.Clear();
		// cboBusiness mirrors businessTable row order; SaveRegistration and the gateway request
		// read "code" at cboBusiness.SelectedIndex.
		foreach (DataRow businessRow in dataSet.Tables[businessTable].Rows)
		{
			cboBusiness.Items.Add(businessRow["name"]);
		}

		//Get registration data
		result = PosForm.SendData(dataSet, "v" + selectedVendorId.ToString(), false, "default", "fn_reg_vendor_get_data", "fn_reg_vendor_mc_slaves_get_data");
		if (!result.Succeeded)
		{
			DialogResult = DialogResult.Cancel;
			MessageBox.Show(this, result.ErrorMessage);
			return;
		}

		result = null;
		// No row for this vendor cancels the dialog, with a fixed message instead of the field
		// fill.
		if (dataSet.Tables["fn_reg_vendor_get_data"].Rows.Count == 0)
		{
			DialogResult = DialogResult.Cancel;
			MessageBox.Show(this, "Registration saved. Please contact admin for approval.");
			return;
		}

		//Process dataset
		DataRow row = dataSet.Tables["fn_reg_vendor_get_data"].Rows[0];
		// Only the first row is used; DBNull.ToString() yields an empty string, so null columns
		// show as blank fields.
		txtRegisterNumber.Text = row["register_number"].ToString().Trim();			
		txtType.Text = row["type"].ToString().Trim();						
		txtTaxCode.Text = row["tax_code"].ToString().Trim();
		txtName.Text = row["name"].ToString().Trim();
		txtPhone.Text = row["contact_phone"].ToString().Trim();
		txtEmail.Text = row["email"].ToString().Trim();

		// The same fixed type literal is tested again in SaveRegistration and btnApprove_Click;
		// only that type shows and fills the last-name field.
		if (txtType.Text.Trim() == "Cá nhân")
		{
			lblLastName.Visible = true;
			txtLastName.Visible = true;
			txtLastName.Text = row["last_name"].ToString().Trim();
		}

		//Special business
		if (row["special_business_number"].ToString() != string.Empty)			
		{
			// Matches the stored code exactly after Trim and shows the first match's name; setting
			// Text selects the matching list item.
			DataRow[] found = dataSet.Tables[businessTable].Select("code = '" + row["special_business_number"].ToString().Trim() + "'");
			if (found.Length != 0)
				cboBusiness.Text = found[0]["name"].ToString();
		}

		// A 7-character tax code gets "001" appended ("1234567" becomes "1234567001"); a longer
		// one keeps its last 8 characters ("0123456789" becomes "23456789"); a shorter one leaves
		// the field empty for the phone fallback.
		if (txtTaxCode.Text.Length == 7)
			txtMerchantNumber.Text = txtTaxCode.Text + "001";

		if (txtTaxCode.Text.Length > 7)
			txtMerchantNumber.Text = txtTaxCode.Text.Substring(txtTaxCode.Text.Length - 8, 8);

		if (txtMerchantNumber.Text.Trim() == string.Empty)
			txtMerchantNumber.Text = txtPhone.Text.Trim();

		//Lock serial number
		if (txtMerchantNumber.Text.Trim() == string.Empty)
			txtMerchantNumber.ReadOnly = false;							
		else
			txtMerchantNumber.ReadOnly = true;

		// Only after authentication succeeds are items fetched and appended to the city table and
		// listed in cboCity; otherwise cboCity stays empty and the city lookup below finds nothing
		// to select.
		if (GatewayClient.Authenticate(txtMerchantNumber.Text.Trim(), false))
		{
			List<GatewayClient.BusinessTypeItem> items = GatewayClient.GetBusinessTypes(false);
			// A null list cancels the dialog without a message, unlike the earlier failures.
			if (items == null)
			{
				DialogResult = DialogResult.Cancel;
				return;
			}

			foreach (GatewayClient.BusinessTypeItem item in items)
			{
				dataSet.Tables[cityTable].Rows.Add(new object[] { item.code, item.name });
			}                                                              

			// The list is rebuilt from the whole table so that its indices match the table's row
			// indices.
			cboCity.Items.Clear();
			foreach (DataRow cityRow in dataSet.Tables[cityTable].Rows)
			{
				cboCity.Items.Add(cityRow["name"]);
			}
		}

		//Find city
		if (row["city"].ToString() != string.Empty)
		{
			// Selecting the city item raises cboCity_SelectedIndexChanged, which loads
			// districtTable; this is why the district lookup comes after it.
			DataRow[] found = dataSet.Tables[cityTable].Select("code = '" + row["city"].ToString().Trim() + "'");
			if (found.Length != 0)
				cboCity.Text = found[0]["name"].ToString();								
		}

		//Find district
		if (row["district"].ToString() != string.Empty)
		{
			// Finds a match only if the city selection above has already filled districtTable.
			DataRow[] found = dataSet.Tables[districtTable].Select("code = '" + row["district"].ToString().Trim() + "'");
			if (found.Length != 0)
				cboDistrict.Text = found[0]["name"].ToString();
		}

		txtAddress.Text = row["address"].ToString().Trim();
		txtPaymentAccountId.Text = row["payment_account_id"].ToString().Trim();
		txtPaymentAccountNumber.Text = row["payment_account_number"].ToString().Trim();
		// Picks one of two fixed labels: the first when the trimmed type equals the literal or
		// contains "Nh" (case-sensitive), the second otherwise, including when it is empty.
		txtPaymentAccountType.Text = row["payment_account_type"].ToString().Trim() == "Ngân hàng" || row["payment_account_type"].ToString().Trim().Contains("Nh") ? "MoMo" : "IPAY";

		//Find bank	
		if (row["account_region"].ToString() != string.Empty)
		{
			// Resolves the stored bank code for the first account row against bankTable, the same
			// table cboBank was filled from.
			DataRow[] found = dataSet.Tables[bankTable].Select("code = '" + row["account_region"].ToString().Trim() + "'");
			if (found.Length != 0)
				cboBank.Text = found[0]["name"].ToString();
		}

		txtAccountName.Text = row["account_name"].ToString().Trim();
		txtAccountNumber.Text = row["account_number"].ToString().Trim();

		//Find bank	
		if (row["address_number"].ToString() != string.Empty)
		{
			// The second account row takes its bank from address_number and its name and number
			// from address_name and address_street.
			DataRow[] found = dataSet.Tables[bankTable].Select("code = '" + row["address_number"].ToString().Trim() + "'");
			if (found.Length != 0)
				cboAddressBank.Text = found[0]["name"].ToString();
		}
		txtAddressAccountName.Text = row["address_name"].ToString().Trim();
		txtAddressAccountNumber.Text = row["address_street"].ToString().Trim();

		//Find bank	
		if (row["branch_number"].ToString() != string.Empty)
		{
			// The third account row uses the branch_number, branch_name and branch_street columns
			// in the same way.
			DataRow[] found = dataSet.Tables[bankTable].Select("code = '" + row["branch_number"].ToString().Trim() + "'");
			if (found.Length != 0)
				cboBranchBank.Text = found[0]["name"].ToString();
		}
		txtBranchAccountName.Text = row["branch_name"].ToString().Trim();
		txtBranchAccountNumber.Text = row["branch_street"].ToString().Trim();

		//Is processing
		bool isProcessing = false;
		// Values listed in PosForm.placeholders count as absent and leave isProcessing false; any
		// other value goes through Convert.ToBoolean, which throws on a string that is not a
		// boolean.
		if (!PosForm.placeholders.Contains(row["is_processing"]))
			isProcessing = Convert.ToBoolean(row["is_processing"]);

		// Activation is offered only for a record already marked as processing.
		if (!isProcessing)
			btnActivate.Enabled = false;

		//Member code
		txtMemberCode.Text = row["member_code"].ToString().Trim();

		// These four conditions exclude one another (processing and register number empty,
		// register number present with or without a member code, or not processing), so exactly
		// one status text is set.
		if (isProcessing && txtRegisterNumber.Text.Trim() == string.Empty)
		{
			lblStatus.Text = "Hồ sơ đã được duyệt. Vui lòng nhận mã kích hoạt tại bước tiếp theo.";
		}

		if (isProcessing && txtRegisterNumber.Text.Trim() != string.Empty && txtMemberCode.Text.Trim() == string.Empty)
		{
			lblStatus.Text = "Hồ sơ đã được duyệt. Vui lòng chờ nhận mã kích hoạt tiếp theo, hoặc gọi Admin sdt: 09023572166";
		}

		if (isProcessing && txtRegisterNumber.Text.Trim() != string.Empty && txtMemberCode.Text.Trim() != string.Empty)
		{
			lblStatus.Text = "Bạn đã được kích hoạt. Cổng thanh toán online tại http://onepay.vn/api.php. Nếu có sự cố, vui lòng gọi Admin sdt: 09023572166";
		}

		if (!isProcessing)
		{
			lblStatus.Text = "Một yêu cầu đăng ký quyền kinh doanh không chạm khi mua hàng đã được gửi đến Ban Quản Trị của cổng thanh toán online. Vui lòng chờ đợi ngày nhận thông tin về hợp đồng (dự kiến trong vòng 7 ngày).";
		}

		// Once a register number exists, both actions are hidden and Close reads "OK".
		if (txtRegisterNumber.Text.Trim().Length > 0)
		{
			btnActivate.Visible = false;btnApprove.Visible = false;
			btnClose.Text = "OK";
		}

		//Exit load, dispose UI
		loadingPanel.Dispose();
		// Nulled after disposal; no later code in the form touches the panel.
		loadingPanel = null;
	} 

	/// <summary>
	/// Ignores index -1; otherwise reads the city code from the row at the same index and asks the
	/// gateway for its districts, and a null reply leaves the current district list unchanged.
	/// </summary>
	void cboCity_SelectedIndexChanged(object sender, EventArgs e)
	{
		//Fill district
		if (cboCity.SelectedIndex < 0) return;
		
		List<GatewayClient.DistrictItem> items = GatewayClient.GetDistricts(dataSet.Tables[cityTable].Rows[cboCity.SelectedIndex]["code"].ToString(), false);
		if (items == null) return;

		// Table rows and combo items are cleared and refilled in the same order to keep
		// cboDistrict indices aligned with districtTable rows.
		dataSet.Tables[districtTable].Rows.Clear();
		foreach (GatewayClient.DistrictItem item in items)
		{
			dataSet.Tables[districtTable].Rows.Add(new object[] { item.code, item.name });
		} 

		cboDistrict.Items.Clear();
		foreach (DataRow districtRow in dataSet.Tables[districtTable].Rows)
		{
			cboDistrict.Items.Add(districtRow["name"]);
		}

		if (pendingDistrict != string.Empty)
		{
			cboDistrict.Text = pendingDistrict;
			pendingDistrict = string.Empty;
		}
	}

	/// <summary>
	/// Collects every failing rule into one string, joined with no separator, and shows it in a
	/// single box; it returns true only when nothing was added.
	/// </summary>
	bool ValidateInput() //Validate
	{
		string errors = string.Empty;

		if (txtName.Text.Trim() == string.Empty)												
			errors += "Tên viết tắt không được để trống.";		

		if (txtName.Text.Trim().Length > 50)								
			errors += "Tên viết tắt tối đa 50 ký tự.";

		// Checks only the trimmed length: "1234567" fails, while any 8 characters, digits or not,
		// pass.
		if (txtPhone.Text.Trim().Length < 8)									
			errors += "Số điện thoại hợp pháp 8 chữ số.";				

		if (cboCity.SelectedIndex < 0)
			errors += "Chọn tỉnh thành.";

		if (cboDistrict.SelectedIndex < 0)
			errors += "Chọn quận huyện.";

		if (txtAddress.Text.Trim() == string.Empty)											
			errors += "Địa chỉ không được để trống.";

		// More than 499 trimmed characters fails, so 500 characters is rejected and 499 passes.
		if (txtAddress.Text.Trim().Length > 499)
			errors += "Địa chỉ email tối đa 500 ký tự.";

		if (txtEmail.Text.Trim() == string.Empty)
			errors += "Địa chỉ email không được để trống.";							

		if (txtEmail.Text.Trim() != string.Empty)
		{
			string pattern = @"^[a-z0-9][-a-z0-9._]+@([-a-z0-9]+\.)+[a-z]{2,5}$";
			if (!System.Text.RegularExpressions.Regex.IsMatch(txtEmail.Text.Trim(), pattern, 
			System.Text.RegularExpressions.RegexOptions.IgnoreCase))
				errors += "Địa chỉ email không hợp lệ.";
		}

		//Result
		if (errors != string.Empty)
		{
			MessageBox.Show(this, errors);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Each Put gives a parameter name, a type string, a size and a value, and fn_reg_vendor_update
	/// is sent after them; an unselected city, district or business sends DBNull.Value.
	/// </summary>
	bool SaveRegistration() //Register
	{
		PosForm.Put("merchant_number", "mcvarchar", 50, txtMerchantNumber.Text.Trim());
		// The trimmed name text is sent both here and as "nickname" below.
		PosForm.Put("number", "mcvarchar", 50, txtName.Text.Trim());

		if (txtType.Text.Trim() == "Cá nhân")
			PosForm.Put("last_name", "mcvarchar", 50, txtLastName.Text.Trim());
		else
			PosForm.Put("last_name", "mcvarchar", 50, DBNull.Value);			

		PosForm.Put("contact_phone", "mcvarchar", 50, txtPhone.Text.Trim());
		PosForm.Put("email", "mcvarchar", 50, txtEmail.Text.Trim());

		//City region code
		if (cboCity.SelectedIndex >= 0)
			PosForm.Put("city", "mcvarchar", 50, dataSet.Tables[cityTable].Rows[cboCity.SelectedIndex]["code"].ToString());
		else
			PosForm.Put("city", "mcvarchar", 50, DBNull.Value);

		//District region code
		if (cboDistrict.SelectedIndex >= 0)
			PosForm.Put("district", "mcvarchar", 50, dataSet.Tables[districtTable].Rows[cboDistrict.SelectedIndex]["code"].ToString());
		else
			PosForm.Put("district", "mcvarchar", 50, DBNull.Value);

		PosForm.Put("nickname", "mcvarchar", 50, txtName.Text.Trim());
		PosForm.Put("address", "mcvarchar", 50, txtAddress.Text.Trim());

		//Special business
		if (cboBusiness.SelectedIndex >= 0)
			PosForm.Put("special_business_number", "mcvarchar", 50, dataSet.Tables[businessTable].Rows[cboBusiness.SelectedIndex]["code"].ToString());
		else
			PosForm.Put("special_business_number", "mcvarchar", 50, DBNull.Value);

		PosForm.ExecuteResult result = PosForm.SendData("v" + selectedVendorId.ToString(), "default", "fn_reg_vendor_update");

		if (!result.Succeeded)
		{
			MessageBox.Show(result.ErrorMessage);
			return false;
		}

		return true;
	}
	/// <summary>
	/// Sends up to three account rows, each only when its name field is non-empty, as separate
	/// calls; it stops at the first failure, and rows already sent are not undone.
	/// </summary>
	bool SaveAccounts() //Vendor account
	{
		if (txtAccountName.Text.Trim() != string.Empty)
		{
			PosForm.Put("vendor_id", "CHUniqueIdentifier", 0, selectedVendorId);
			PosForm.Put("name", "mcvarchar", 50, txtAccountName.Text.Trim());
			PosForm.Put("number", "mcvarchar", 50, txtAccountNumber.Text.Trim());

			PosForm.ExecuteResult result = PosForm.SendData("fn_reg_vendor_account_insert", "default", "fn_reg_vendor_account_update");

			if (!result.Succeeded)
			{
				MessageBox.Show(result.ErrorMessage);
				return false;
			}

		}


		if (txtAddressAccountName.Text.Trim() != string.Empty)
		{
			PosForm.Put("vendor_id", "CHUniqueIdentifier", 0, selectedVendorId);
			PosForm.Put("name", "mcvarchar", 50, txtAddressAccountName.Text.Trim());
			PosForm.Put("number", "mcvarchar", 50, txtAddressAccountNumber.Text.Trim());

			PosForm.ExecuteResult addressResult = PosForm.SendData("fn_reg_vendor_account_insert", "default", "fn_reg_vendor_account_update");

			if (!addressResult.Succeeded)
			{
				MessageBox.Show(addressResult.ErrorMessage);
				return false;
			}

		}

		if (txtBranchAccountName.Text.Trim() != string.Empty)
		{
			PosForm.Put("vendor_id", "CHUniqueIdentifier", 0, selectedVendorId);
			PosForm.Put("name", "mcvarchar", 50, txtBranchAccountName.Text.Trim());
			PosForm.Put("number", "mcvarchar", 50, txtBranchAccountNumber.Text.Trim());

			PosForm.ExecuteResult branchResult = PosForm.SendData("fn_reg_vendor_account_insert", "default", "fn_reg_vendor_account_update");

			if (!branchResult.Succeeded)
			{
				MessageBox.Show(branchResult.ErrorMessage);
				return false;
			}

		}


		return true;
	}

	/// <summary>
	/// Reads cboCity and cboDistrict by SelectedIndex directly, so both must be selected; on the
	/// approve path ValidateInput has already required that.
	/// </summary>
	bool UpdateAuthorization(string registerNumber, string memberCode) //Authorization update
	{
		PosForm.Put("register_number", "mcvarchar", 50, registerNumber);
		PosForm.Put("member_code", "mcvarchar", 50, memberCode);
		PosForm.Put("city", "mcvarchar", 50, dataSet.Tables[cityTable].Rows[cboCity.SelectedIndex]["code"].ToString());
		PosForm.Put("district", "mcvarchar", 50, dataSet.Tables[districtTable].Rows[cboDistrict.SelectedIndex]["code"].ToString());

		PosForm.ExecuteResult result = PosForm.SendData("v" + selectedVendorId.ToString(), "default", "fn_auth_vendor_update");

		if (!result.Succeeded)
		{
			MessageBox.Show(result.ErrorMessage);
			return false;
		}
		return true;
	}


	/// <summary>
	/// Validation, then account rows, then the registration fields; any false result stops the
	/// sequence, with the message shown by that step.
	/// </summary>
	void btnApprove_Click(object sender, EventArgs e) //Approve button
	{
		if (!ValidateInput()) return;
		if (!SaveAccounts()) return;
		if (!SaveRegistration()) return;

		if (txtRegisterNumber.Text.Trim() == string.Empty)
		{
			//Issue new register number
			
			PosForm.Put("@sl_value", "mcvarchar", 50, txtTaxCode.Text.Trim());
			// Doubles each apostrophe so the tax code can sit inside the quoted argument: O'Hara
			// becomes O''Hara.
			PosForm.ExecuteResult result = PosForm.SendData(dataSet, "new_reg_vendor", false, "default", "fn_next_number", "fn_reg_vendor_get_data('" + txtTaxCode.Text.Trim().Replace("'", "''") + "')");
			if (!result.Succeeded)
			{
				MessageBox.Show(result.ErrorMessage);
				return;
			}

			if (dataSet.Tables["fn_next_number"].Rows.Count > 0)
			{
				DataRow row = dataSet.Tables["fn_next_number"].Rows[0];
				String memberCode = string.Empty;

				// A placeholder value leaves the field as it was, so the gateway branch below can
				// still supply the number.
				if (!PosForm.placeholders.Contains(row["register_number"]))
					txtRegisterNumber.Text = row["register_number"].ToString().Trim();

				if (!PosForm.placeholders.Contains(row["member_code"]))
					memberCode = row["member_code"].ToString().Trim();

				// Both values are needed before the authorization update; if either is missing the
				// register number may stay empty and the gateway branch runs.
				if (txtRegisterNumber.Text.Trim() != string.Empty && memberCode != string.Empty)
				{
					if (!UpdateAuthorization(txtRegisterNumber.Text.Trim(), memberCode))
						return;
				}
			}
		}

		//Save registration
		if (txtRegisterNumber.Text.Trim() == string.Empty)
		{
			// Reached only when no register number came from the first branch; a failed
			// authentication returns without a message.
			if (!GatewayClient.Authenticate(txtMerchantNumber.Text.Trim(), false))
				return;

			// The owner, company and display names all take the same name text; the individual
			// type also sets first, last and business names.
			GatewayClient.MerchantRequest request = new GatewayClient.MerchantRequest();
			request.type = txtType.Text.Trim();
			request.register_number = txtTaxCode.Text.Trim();
			request.company_name = txtName.Text.Trim();
			request.name = txtName.Text.Trim();
			request.owner_first_name = txtName.Text.Trim();
			request.owner_last_name = txtName.Text.Trim();

			if (txtType.Text.Trim() == "Cá nhân")
			{
				request.first_name = txtName.Text.Trim();
				request.last_name = txtLastName.Text.Trim();
				request.business_name = txtName.Text.Trim();
			}

			// These index reads rely on ValidateInput having required both selections.
			request.city = dataSet.Tables[cityTable].Rows[cboCity.SelectedIndex]["code"].ToString();
			request.district = dataSet.Tables[districtTable].Rows[cboDistrict.SelectedIndex]["code"].ToString();
			request.address = txtAddress.Text.Trim();
			request.phone = txtPhone.Text.Trim();
			request.email = txtEmail.Text.Trim();
			if (cboBusiness.SelectedIndex >= 0)
				request.mcc_code = dataSet.Tables[businessTable].Rows[cboBusiness.SelectedIndex]["code"].ToString();

			GatewayClient.MerchantRequest response;
			// A false result or a null response ends the click silently, leaving the register
			// number unchanged.
			if (!GatewayClient.SendMerchantRequest(request, out response,false))
				return;

			if (response == null) return;

			txtRegisterNumber.Text = response.id;

			// The response id becomes the register number, and response.vendor_id is stored as the
			// member code.
			if (!UpdateAuthorization(response.id, response.vendor_id))
				return;
		}

		btnApprove.Visible = false; btnActivate.Visible = false;
		btnClose.Text = "OK";

		IsSaved = true;
		MessageBox.Show(this, "Cập nhật hồ sơ đăng ký cửa hàng thành công.");	
		// Setting DialogResult closes the modal dialog with OK, after IsSaved is set and the
		// message is confirmed.
		DialogResult = DialogResult.OK;
	}

	/// <summary>
	/// Sends fn_auth_vendor_update for this vendor; returns false after showing the message when
	/// the call does not succeed.
	/// </summary>
	bool RequestActivation() //Request activation
	{
		// No parameters are put before this call; only the vendor key and the procedure name are
		// passed.
		PosForm.ExecuteResult result = PosForm.SendData("v" + selectedVendorId.ToString(), "default", "fn_auth_vendor_update");
		if (!result.Succeeded)
		{
			MessageBox.Show(result.ErrorMessage);
			return false;
		}
		else
			return true;
	}
	
	
	/// <summary>
	/// The button is disabled during the call so a second click cannot send again, and it is
	/// re-enabled only when the call fails.
	/// </summary>
	void btnActivate_Click(object sender, EventArgs e)
	{
		//Activate account
		btnActivate.Enabled = false;
		if (!RequestActivation())
		{
			btnActivate.Enabled = true;
			return;
		}

		IsSaved = true;
		MessageBox.Show(this, "Tài khoản đã được kích hoạt.");
		DialogResult = DialogResult.OK;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}


	/// <summary>
	/// btnClose has DialogResult Cancel and is also the form's CancelButton, so both it and Esc
	/// close with Cancel. The bank combos are disabled and the account-name boxes are read-only, so
	/// users can edit only the account-number boxes in those rows.
	/// </summary>
	void InitializeComponent()

	{
		this.btnClose = new Button();
		this.pnlBottom = new Panel();
		this.lblStatus = new Label();
		this.lblStatusCaption = new Label();
		this.btnActivate = new Button();
		this.btnApprove = new Button();
		this.txtRegisterNumber = new TextBox();
		this.lblRegisterNumber = new Label();
		this.lblType = new Label();
		this.txtType = new TextBox();
		this.lblTaxCode = new Label();
		this.txtTaxCode = new TextBox();
		this.lblName = new Label();
		this.txtName = new TextBox();
		this.lblLastName = new Label();
		this.txtLastName = new TextBox();
		this.cboBusiness = new ComboBox();
		this.lblBusiness = new Label();
		this.lblMerchantNumber = new Label();
		this.txtMerchantNumber = new TextBox();
		this.lblPhone = new Label();
		this.txtPhone = new TextBox();
		this.lblEmail = new Label();
		this.txtEmail = new TextBox();
		this.lblCity = new Label();
		this.cboCity = new ComboBox();
		this.lblDistrict = new Label();
		this.cboDistrict = new ComboBox();
		this.lblAddress = new Label();
		this.txtAddress = new RichTextBox();
		this.lblAccounts = new Label();
		this.cboBank = new ComboBox();
		this.txtAccountName = new TextBox();
		this.txtAccountNumber = new TextBox();
		this.lblBank = new Label();
		this.lblAccountName = new Label();
		this.lblAccountNumber = new Label();
		this.txtAddressAccountNumber = new TextBox();
		this.txtAddressAccountName = new TextBox();
		this.cboAddressBank = new ComboBox();
		this.txtBranchAccountNumber = new TextBox();
		this.txtBranchAccountName = new TextBox();
		this.cboBranchBank = new ComboBox();
		this.lblPaymentAccountId = new Label();
		this.txtPaymentAccountId = new TextBox();
		this.txtPaymentAccountNumber = new TextBox();
		this.lblPaymentAccountNumber = new Label();
		this.txtPaymentAccountType = new TextBox();
		this.lblMemberCode = new Label();
		this.txtMemberCode = new TextBox();
		this.lblNote = new Label();
		this.pnlBottom.SuspendLayout();
		this.SuspendLayout();
		// 
		// btnClose
		// 
		this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
		this.btnClose.DialogResult = DialogResult.Cancel;
		this.btnClose.FlatStyle = FlatStyle.Flat;
		this.btnClose.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnClose.Location = new System.Drawing.Point(617, 12);
		this.btnClose.Name = "btnClose";
		this.btnClose.Size = new System.Drawing.Size(73, 29);
		this.btnClose.TabIndex = 60;
		this.btnClose.Text = "Cập nhật";
		this.btnClose.UseVisualStyleBackColor = true;
		// 
		// pnlBottom
		// 
		this.pnlBottom.Controls.Add(this.lblStatus);
		this.pnlBottom.Controls.Add(this.lblStatusCaption);
		this.pnlBottom.Controls.Add(this.btnActivate);
		this.pnlBottom.Controls.Add(this.btnApprove);
		this.pnlBottom.Controls.Add(this.btnClose);
		this.pnlBottom.Dock = DockStyle.Bottom;
		this.pnlBottom.Location = new System.Drawing.Point(0, 437);
		this.pnlBottom.Name = "pnlBottom";
		this.pnlBottom.Size = new System.Drawing.Size(701, 53);
		this.pnlBottom.TabIndex = 21;
		// 
		// lblStatus
		// 
		this.lblStatus.AutoSize = true;
		this.lblStatus.Location = new System.Drawing.Point(62, 20);
		this.lblStatus.Name = "lblStatus";
		this.lblStatus.Size = new System.Drawing.Size(19, 13);
		this.lblStatus.TabIndex = 160;
		this.lblStatus.Text = "___";
		// 
		// lblStatusCaption
		// 
		this.lblStatusCaption.AutoSize = true;
		this.lblStatusCaption.Location = new System.Drawing.Point(12, 20);
		this.lblStatusCaption.Name = "lblStatusCaption";
		this.lblStatusCaption.Size = new System.Drawing.Size(44, 13);
		this.lblStatusCaption.TabIndex = 159;
		this.lblStatusCaption.Text = "Thông tin";
		// 
		// btnActivate
		// 
		this.btnActivate.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
		this.btnActivate.FlatStyle = FlatStyle.Flat;
		this.btnActivate.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnActivate.Location = new System.Drawing.Point(521, 12);
		this.btnActivate.Name = "btnActivate";
		this.btnActivate.Size = new System.Drawing.Size(90, 29);
		this.btnActivate.TabIndex = 62;
		this.btnActivate.Text = "Kích hoạt TK";
		this.btnActivate.UseVisualStyleBackColor = true;
		this.btnActivate.Click += new EventHandler(btnActivate_Click);
		// 
		// btnApprove
		// 
		this.btnApprove.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
		this.btnApprove.FlatStyle = FlatStyle.Flat;
		this.btnApprove.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.btnApprove.Location = new System.Drawing.Point(415, 12);
		this.btnApprove.Name = "btnApprove";
		this.btnApprove.Size = new System.Drawing.Size(100, 29);
		this.btnApprove.TabIndex = 61;
		this.btnApprove.Text = "Xét duyệt";
		this.btnApprove.UseVisualStyleBackColor = true;
		this.btnApprove.Click += new EventHandler(btnApprove_Click);
		// 
		// txtRegisterNumber
		// 
		this.txtRegisterNumber.BorderStyle = BorderStyle.FixedSingle;
		this.txtRegisterNumber.Location = new System.Drawing.Point(145, 22);
		this.txtRegisterNumber.Name = "txtRegisterNumber";
		this.txtRegisterNumber.ReadOnly = true;
		this.txtRegisterNumber.Size = new System.Drawing.Size(386, 20);
		this.txtRegisterNumber.TabIndex = 0;
		// 
		// lblRegisterNumber
		// 
		this.lblRegisterNumber.AutoSize = true;
		this.lblRegisterNumber.Location = new System.Drawing.Point(86, 25);
		this.lblRegisterNumber.Name = "lblRegisterNumber";
		this.lblRegisterNumber.Size = new System.Drawing.Size(53, 13);
		this.lblRegisterNumber.TabIndex = 122;
		this.lblRegisterNumber.Text = "Cập nhật";
		// 
		// lblType
		// 
		this.lblType.AutoSize = true;
		this.lblType.Location = new System.Drawing.Point(95, 47);
		this.lblType.Name = "lblType";
		this.lblType.Size = new System.Drawing.Size(44, 13);
		this.lblType.TabIndex = 124;
		this.lblType.Text = "Loại KH";
		// 
		// txtType
		// 
		this.txtType.BorderStyle = BorderStyle.FixedSingle;
		this.txtType.Location = new System.Drawing.Point(145, 44);
		this.txtType.Name = "txtType";
		this.txtType.ReadOnly = true;
		this.txtType.Size = new System.Drawing.Size(103, 20);
		this.txtType.TabIndex = 1;
		// 
		// lblTaxCode
		// 
		this.lblTaxCode.AutoSize = true;
		this.lblTaxCode.Location = new System.Drawing.Point(85, 69);
		this.lblTaxCode.Name = "lblTaxCode";
		this.lblTaxCode.Size = new System.Drawing.Size(54, 13);
		this.lblTaxCode.TabIndex = 126;
		this.lblTaxCode.Text = "Mã thuế:";
		// 
		// txtTaxCode
		// 
		this.txtTaxCode.BorderStyle = BorderStyle.FixedSingle;
		this.txtTaxCode.Location = new System.Drawing.Point(145, 66);
		this.txtTaxCode.Name = "txtTaxCode";
		this.txtTaxCode.ReadOnly = true;
		this.txtTaxCode.Size = new System.Drawing.Size(103, 20);
		this.txtTaxCode.TabIndex = 2;
		// 
		// lblName
		// 
		this.lblName.AutoSize = true;
		this.lblName.Location = new System.Drawing.Point(106, 91);
		this.lblName.Name = "lblName";
		this.lblName.Size = new System.Drawing.Size(33, 13);
		this.lblName.TabIndex = 128;
		this.lblName.Text = "Tên:";
		// 
		// txtName
		// 
		this.txtName.BorderStyle = BorderStyle.FixedSingle;
		this.txtName.Location = new System.Drawing.Point(145, 88);
		this.txtName.Name = "txtName";
		this.txtName.Size = new System.Drawing.Size(103, 20);
		this.txtName.TabIndex = 3;
		// 
		// lblLastName
		// 
		this.lblLastName.AutoSize = true;
		this.lblLastName.Location = new System.Drawing.Point(254, 91);
		this.lblLastName.Name = "lblLastName";
		this.lblLastName.Size = new System.Drawing.Size(128, 13);
		this.lblLastName.TabIndex = 130;
		this.lblLastName.Text = "Họ và tên người đại diện:";
		this.lblLastName.Visible = false;
		// 
		// txtLastName
		// 
		this.txtLastName.BorderStyle = BorderStyle.FixedSingle;
		this.txtLastName.Location = new System.Drawing.Point(388, 88);
		this.txtLastName.Name = "txtLastName";
		this.txtLastName.Size = new System.Drawing.Size(143, 20);
		this.txtLastName.TabIndex = 6;
		this.txtLastName.Visible = false;
		// 
		// cboBusiness
		// 
		this.cboBusiness.AutoCompleteMode = AutoCompleteMode.Append;
		this.cboBusiness.AutoCompleteSource = AutoCompleteSource.ListItems;
		this.cboBusiness.FormattingEnabled = true;
		this.cboBusiness.Location = new System.Drawing.Point(145, 110);
		this.cboBusiness.Name = "cboBusiness";
		this.cboBusiness.Size = new System.Drawing.Size(386, 21);
		this.cboBusiness.TabIndex = 7;
		// 
		// lblBusiness
		// 
		this.lblBusiness.AutoSize = true;
		this.lblBusiness.Location = new System.Drawing.Point(24, 113);
		this.lblBusiness.Name = "lblBusiness";
		this.lblBusiness.Size = new System.Drawing.Size(115, 13);
		this.lblBusiness.TabIndex = 132;
		this.lblBusiness.Text = "Lĩnh vực cung cấp hàng";
		// 
		// lblMerchantNumber
		// 
		this.lblMerchantNumber.AutoSize = true;
		this.lblMerchantNumber.Location = new System.Drawing.Point(72, 135);
		this.lblMerchantNumber.Name = "lblMerchantNumber";
		this.lblMerchantNumber.Size = new System.Drawing.Size(67, 13);
		this.lblMerchantNumber.TabIndex = 134;
		this.lblMerchantNumber.Text = "Số thanh toán";
		// 
		// txtMerchantNumber
		// 
		this.txtMerchantNumber.BorderStyle = BorderStyle.FixedSingle;
		this.txtMerchantNumber.Location = new System.Drawing.Point(145, 133);
		this.txtMerchantNumber.Name = "txtMerchantNumber";
		this.txtMerchantNumber.ReadOnly = true;
		this.txtMerchantNumber.Size = new System.Drawing.Size(150, 20);
		this.txtMerchantNumber.TabIndex = 8;
		// 
		// lblPhone
		// 
		this.lblPhone.AutoSize = true;
		this.lblPhone.Location = new System.Drawing.Point(344, 46);
		this.lblPhone.Name = "lblPhone";
		this.lblPhone.Size = new System.Drawing.Size(38, 13);
		this.lblPhone.TabIndex = 136;
		this.lblPhone.Text = "Điện thoại:";
		// 
		// txtPhone
		// 
		this.txtPhone.BorderStyle = BorderStyle.FixedSingle;
		this.txtPhone.Location = new System.Drawing.Point(388, 44);
		this.txtPhone.Name = "txtPhone";
		this.txtPhone.Size = new System.Drawing.Size(143, 20);
		this.txtPhone.TabIndex = 4;
		// 
		// lblEmail
		// 
		this.lblEmail.AutoSize = true;
		this.lblEmail.Location = new System.Drawing.Point(335, 68);
		this.lblEmail.Name = "lblEmail";
		this.lblEmail.Size = new System.Drawing.Size(47, 13);
		this.lblEmail.TabIndex = 138;
		this.lblEmail.Text = "Địa chỉ:";
		// 
		// txtEmail
		// 
		this.txtEmail.BorderStyle = BorderStyle.FixedSingle;
		this.txtEmail.Location = new System.Drawing.Point(388, 66);
		this.txtEmail.Name = "txtEmail";
		this.txtEmail.Size = new System.Drawing.Size(143, 20);
		this.txtEmail.TabIndex = 5;
		// 
		// lblCity
		// 
		this.lblCity.AutoSize = true;
		this.lblCity.Location = new System.Drawing.Point(66, 158);
		this.lblCity.Name = "lblCity";
		this.lblCity.Size = new System.Drawing.Size(73, 13);
		this.lblCity.TabIndex = 140;
		this.lblCity.Text = "Tỉnh/ Thành:";
		// 
		// cboCity
		// 
		this.cboCity.AutoCompleteMode = AutoCompleteMode.Append;
		this.cboCity.AutoCompleteSource = AutoCompleteSource.ListItems;
		this.cboCity.FormattingEnabled = true;
		this.cboCity.Location = new System.Drawing.Point(145, 155);
		this.cboCity.Name = "cboCity";
		this.cboCity.Size = new System.Drawing.Size(150, 21);
		this.cboCity.TabIndex = 9;
		this.cboCity.SelectedIndexChanged += new EventHandler(cboCity_SelectedIndexChanged);
		// 
		// lblDistrict
		// 
		this.lblDistrict.AutoSize = true;
		this.lblDistrict.Location = new System.Drawing.Point(303, 158);
		this.lblDistrict.Name = "lblDistrict";
		this.lblDistrict.Size = new System.Drawing.Size(79, 13);
		this.lblDistrict.TabIndex = 142;
		this.lblDistrict.Text = "Quận/ Huyện:";
		// 
		// cboDistrict
		// 
		this.cboDistrict.AutoCompleteMode = AutoCompleteMode.Append;
		this.cboDistrict.AutoCompleteSource = AutoCompleteSource.ListItems;
		this.cboDistrict.FormattingEnabled = true;
		this.cboDistrict.Location = new System.Drawing.Point(388, 155);
		this.cboDistrict.Name = "cboDistrict";
		this.cboDistrict.Size = new System.Drawing.Size(143, 21);
		this.cboDistrict.TabIndex = 10;
		// 
		// lblAddress
		// 
		this.lblAddress.AutoSize = true;
		this.lblAddress.Location = new System.Drawing.Point(35, 179);
		this.lblAddress.Name = "lblAddress";
		this.lblAddress.Size = new System.Drawing.Size(104, 13);
		this.lblAddress.TabIndex = 143;
		this.lblAddress.Text = "Địa chỉ trên giấy phép:";
		// 
		// txtAddress
		// 
		this.txtAddress.BorderStyle = BorderStyle.None;
		this.txtAddress.Location = new System.Drawing.Point(145, 179);
		this.txtAddress.Name = "txtAddress";
		this.txtAddress.Size = new System.Drawing.Size(386, 45);
		this.txtAddress.TabIndex = 11;
		this.txtAddress.Text = "";
		// 
		// lblAccounts
		// 
		this.lblAccounts.AutoSize = true;
		this.lblAccounts.Location = new System.Drawing.Point(86, 229);
		this.lblAccounts.Name = "lblAccounts";
		this.lblAccounts.Size = new System.Drawing.Size(162, 13);
		this.lblAccounts.TabIndex = 145;
		this.lblAccounts.Text = "Tài khoản đại diện khi kích hoạt";
		// 
		// cboBank
		// 
		this.cboBank.AutoCompleteMode = AutoCompleteMode.Append;
		this.cboBank.AutoCompleteSource = AutoCompleteSource.ListItems;
		this.cboBank.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
		this.cboBank.Enabled = false;
		this.cboBank.FormattingEnabled = true;
		this.cboBank.Location = new System.Drawing.Point(145, 261);
		this.cboBank.Name = "cboBank";
		this.cboBank.Size = new System.Drawing.Size(134, 21);
		this.cboBank.TabIndex = 12;
		// 
		// txtAccountName
		// 
		this.txtAccountName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
		this.txtAccountName.BorderStyle = BorderStyle.FixedSingle;
		this.txtAccountName.Location = new System.Drawing.Point(281, 262);
		this.txtAccountName.Name = "txtAccountName";
		this.txtAccountName.ReadOnly = true;
		this.txtAccountName.Size = new System.Drawing.Size(120, 20);
		this.txtAccountName.TabIndex = 13;
		// 
		// txtAccountNumber
		// 
		this.txtAccountNumber.BorderStyle = BorderStyle.FixedSingle;
		this.txtAccountNumber.Location = new System.Drawing.Point(403, 262);
		this.txtAccountNumber.Name = "txtAccountNumber";
		this.txtAccountNumber.Size = new System.Drawing.Size(128, 20);
		this.txtAccountNumber.TabIndex = 14;
		// 
		// lblBank
		// 
		this.lblBank.AutoSize = true;
		this.lblBank.Location = new System.Drawing.Point(142, 246);
		this.lblBank.Name = "lblBank";
		this.lblBank.Size = new System.Drawing.Size(38, 13);
		this.lblBank.TabIndex = 149;
		this.lblBank.Text = "Ngân";
		// 
		// lblAccountName
		// 
		this.lblAccountName.AutoSize = true;
		this.lblAccountName.Location = new System.Drawing.Point(278, 246);
		this.lblAccountName.Name = "lblAccountName";
		this.lblAccountName.Size = new System.Drawing.Size(91, 13);
		this.lblAccountName.TabIndex = 150;
		this.lblAccountName.Text = "Tên tài khoản (*)";
		// 
		// lblAccountNumber
		// 
		this.lblAccountNumber.AutoSize = true;
		this.lblAccountNumber.Location = new System.Drawing.Point(400, 246);
		this.lblAccountNumber.Name = "lblAccountNumber";
		this.lblAccountNumber.Size = new System.Drawing.Size(75, 13);
		this.lblAccountNumber.TabIndex = 151;
		this.lblAccountNumber.Text = "Số tài khoản***";
		// 
		// txtAddressAccountNumber
		// 
		this.txtAddressAccountNumber.BorderStyle = BorderStyle.FixedSingle;
		this.txtAddressAccountNumber.Location = new System.Drawing.Point(403, 285);
		this.txtAddressAccountNumber.Name = "txtAddressAccountNumber";
		this.txtAddressAccountNumber.Size = new System.Drawing.Size(128, 20);
		this.txtAddressAccountNumber.TabIndex = 17;
		// 
		// txtAddressAccountName
		// 
		this.txtAddressAccountName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
		this.txtAddressAccountName.BorderStyle = BorderStyle.FixedSingle;
		this.txtAddressAccountName.Location = new System.Drawing.Point(281, 285);
		this.txtAddressAccountName.Name = "txtAddressAccountName";
		this.txtAddressAccountName.ReadOnly = true;
		this.txtAddressAccountName.Size = new System.Drawing.Size(120, 20);
		this.txtAddressAccountName.TabIndex = 16;
		// 
		// cboAddressBank
		// 
		this.cboAddressBank.AutoCompleteMode = AutoCompleteMode.Append;
		this.cboAddressBank.AutoCompleteSource = AutoCompleteSource.ListItems;
		this.cboAddressBank.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
		this.cboAddressBank.Enabled = false;
		this.cboAddressBank.FormattingEnabled = true;
		this.cboAddressBank.Location = new System.Drawing.Point(145, 284);
		this.cboAddressBank.Name = "cboAddressBank";
		this.cboAddressBank.Size = new System.Drawing.Size(134, 21);
		this.cboAddressBank.TabIndex = 15;
		// 
		// txtBranchAccountNumber
		// 
		this.txtBranchAccountNumber.BorderStyle = BorderStyle.FixedSingle;
		this.txtBranchAccountNumber.Location = new System.Drawing.Point(403, 308);
		this.txtBranchAccountNumber.Name = "txtBranchAccountNumber";
		this.txtBranchAccountNumber.Size = new System.Drawing.Size(128, 20);
		this.txtBranchAccountNumber.TabIndex = 20;
		// 
		// txtBranchAccountName
		// 
		this.txtBranchAccountName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
		this.txtBranchAccountName.BorderStyle = BorderStyle.FixedSingle;
		this.txtBranchAccountName.Location = new System.Drawing.Point(281, 308);
		this.txtBranchAccountName.Name = "txtBranchAccountName";
		this.txtBranchAccountName.ReadOnly = true;
		this.txtBranchAccountName.Size = new System.Drawing.Size(120, 20);
		this.txtBranchAccountName.TabIndex = 19;
		// 
		// cboBranchBank
		// 
		this.cboBranchBank.AutoCompleteMode = AutoCompleteMode.Append;
		this.cboBranchBank.AutoCompleteSource = AutoCompleteSource.ListItems;
		this.cboBranchBank.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
		this.cboBranchBank.Enabled = false;
		this.cboBranchBank.FormattingEnabled = true;
		this.cboBranchBank.Location = new System.Drawing.Point(145, 307);
		this.cboBranchBank.Name = "cboBranchBank";
		this.cboBranchBank.Size = new System.Drawing.Size(134, 21);
		this.cboBranchBank.TabIndex = 18;
		// 
		// lblPaymentAccountId
		// 
		this.lblPaymentAccountId.AutoSize = true;
		this.lblPaymentAccountId.Location = new System.Drawing.Point(68, 347);
		this.lblPaymentAccountId.Name = "lblPaymentAccountId";
		this.lblPaymentAccountId.Size = new System.Drawing.Size(151, 13);
		this.lblPaymentAccountId.TabIndex = 153;
		this.lblPaymentAccountId.Text = "Tài khoản xử lý giao dịch (*)";
		// 
		// txtPaymentAccountId
		// 
		this.txtPaymentAccountId.BorderStyle = BorderStyle.FixedSingle;
		this.txtPaymentAccountId.Location = new System.Drawing.Point(225, 345);
		this.txtPaymentAccountId.Name = "txtPaymentAccountId";
		this.txtPaymentAccountId.ReadOnly = true;
		this.txtPaymentAccountId.Size = new System.Drawing.Size(103, 20);
		this.txtPaymentAccountId.TabIndex = 152;
		// 
		// txtPaymentAccountNumber
		// 
		this.txtPaymentAccountNumber.BorderStyle = BorderStyle.FixedSingle;
		this.txtPaymentAccountNumber.Location = new System.Drawing.Point(225, 367);
		this.txtPaymentAccountNumber.Name = "txtPaymentAccountNumber";
		this.txtPaymentAccountNumber.ReadOnly = true;
		this.txtPaymentAccountNumber.Size = new System.Drawing.Size(103, 20);
		this.txtPaymentAccountNumber.TabIndex = 154;
		// 
		// lblPaymentAccountNumber
		// 
		this.lblPaymentAccountNumber.AutoSize = true;
		this.lblPaymentAccountNumber.Location = new System.Drawing.Point(59, 369);
		this.lblPaymentAccountNumber.Name = "lblPaymentAccountNumber";
		this.lblPaymentAccountNumber.Size = new System.Drawing.Size(160, 13);
		this.lblPaymentAccountNumber.TabIndex = 155;
		this.lblPaymentAccountNumber.Text = "Số tài khoản xử lý giao dịch (*)";
		// 
		// txtPaymentAccountType
		// 
		this.txtPaymentAccountType.BorderStyle = BorderStyle.FixedSingle;
		this.txtPaymentAccountType.Location = new System.Drawing.Point(330, 367);
		this.txtPaymentAccountType.Name = "txtPaymentAccountType";
		this.txtPaymentAccountType.ReadOnly = true;
		this.txtPaymentAccountType.Size = new System.Drawing.Size(103, 20);
		this.txtPaymentAccountType.TabIndex = 156;
		// 
		// lblMemberCode
		// 
		this.lblMemberCode.AutoSize = true;
		this.lblMemberCode.Location = new System.Drawing.Point(20, 391);
		this.lblMemberCode.Name = "lblMemberCode";
		this.lblMemberCode.Size = new System.Drawing.Size(199, 13);
		this.lblMemberCode.TabIndex = 157;
		this.lblMemberCode.Text = "Mã khách hàng cổng thanh toán (VNOnet)";
		// 
		// txtMemberCode
		// 
		this.txtMemberCode.BorderStyle = BorderStyle.FixedSingle;
		this.txtMemberCode.Location = new System.Drawing.Point(225, 389);
		this.txtMemberCode.Name = "txtMemberCode";
		this.txtMemberCode.ReadOnly = true;
		this.txtMemberCode.Size = new System.Drawing.Size(103, 20);
		this.txtMemberCode.TabIndex = 158;
		// 
		// lblNote
		// 
		this.lblNote.Location = new System.Drawing.Point(334, 391);
		this.lblNote.Name = "lblNote";
		this.lblNote.Size = new System.Drawing.Size(237, 43);
		this.lblNote.TabIndex = 159;
		this.lblNote.Text = "(* Là tài khoản đăng nhập các cổng thanh toán VNOnet\r\n** Thuộc ngân hàng MB, phát" +
    " sinh do khách hàng thanh toán qua tài khoản ngân hàng MB phụ thuộc ngân hàng\r\n)";
		// 
		// VendorEditForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.PaleTurquoise;
		this.CancelButton = this.btnClose;
		this.ClientSize = new System.Drawing.Size(701, 490);
		this.Controls.Add(this.lblNote);
		this.Controls.Add(this.txtMemberCode);
		this.Controls.Add(this.lblMemberCode);
		this.Controls.Add(this.txtPaymentAccountType);
		this.Controls.Add(this.lblPaymentAccountNumber);
		this.Controls.Add(this.txtPaymentAccountNumber);
		this.Controls.Add(this.lblPaymentAccountId);
		this.Controls.Add(this.txtPaymentAccountId);
		this.Controls.Add(this.txtBranchAccountNumber);
		this.Controls.Add(this.txtBranchAccountName);
		this.Controls.Add(this.cboBranchBank);
		this.Controls.Add(this.txtAddressAccountNumber);
		this.Controls.Add(this.txtAddressAccountName);
		this.Controls.Add(this.cboAddressBank);
		this.Controls.Add(this.lblAccountNumber);
		this.Controls.Add(this.lblAccountName);
		this.Controls.Add(this.lblBank);
		this.Controls.Add(this.txtAccountNumber);
		this.Controls.Add(this.txtAccountName);
		this.Controls.Add(this.cboBank);
		this.Controls.Add(this.lblAccounts);
		this.Controls.Add(this.txtAddress);
		this.Controls.Add(this.lblAddress);
		this.Controls.Add(this.lblDistrict);
		this.Controls.Add(this.cboDistrict);
		this.Controls.Add(this.lblCity);
		this.Controls.Add(this.cboCity);
		this.Controls.Add(this.lblEmail);
		this.Controls.Add(this.txtEmail);
		this.Controls.Add(this.lblPhone);
		this.Controls.Add(this.txtPhone);
		this.Controls.Add(this.lblMerchantNumber);
		this.Controls.Add(this.txtMerchantNumber);
		this.Controls.Add(this.lblBusiness);
		this.Controls.Add(this.cboBusiness);
		this.Controls.Add(this.lblLastName);
		this.Controls.Add(this.txtLastName);
		this.Controls.Add(this.lblName);
		this.Controls.Add(this.txtName);
		this.Controls.Add(this.lblTaxCode);
		this.Controls.Add(this.txtTaxCode);
		this.Controls.Add(this.lblType);
		this.Controls.Add(this.txtType);
		this.Controls.Add(this.lblRegisterNumber);
		this.Controls.Add(this.txtRegisterNumber);
		this.Controls.Add(this.pnlBottom);
		this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.FormBorderStyle = FormBorderStyle.FixedSingle;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "VendorEditForm";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Cập nhật đăng ký cửa hàng";
		this.Load += new EventHandler(VendorEditForm_Load);
		this.Shown += new EventHandler(VendorEditForm_Shown);
		this.pnlBottom.ResumeLayout(false);
		this.pnlBottom.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();

	}

	
}
