#pragma warning disable 1591

namespace EVSAVEL
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		public static void UpdateIdValues()
		{
		}
		public partial class Attribute
		{
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Attribute()
			{
			}
		}
		public partial class Color
		{
			// aapt resource value: 0x7f050000
			public const int white = 2131034112;
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Color()
			{
			}
		}
		public partial class Drawable
		{
			// aapt resource value: 0x7f020000
			public const int addcart = 2130837504;
			// aapt resource value: 0x7f020001
			public const int cancel = 2130837505;
			// aapt resource value: 0x7f020002
			public const int cloud = 2130837506;
			// aapt resource value: 0x7f020003
			public const int company = 2130837507;
			// aapt resource value: 0x7f020004
			public const int cursor = 2130837508;
			// aapt resource value: 0x7f020005
			public const int delete = 2130837509;
			// aapt resource value: 0x7f020006
			public const int Doctor = 2130837510;
			// aapt resource value: 0x7f020007
			public const int downarrowsmall = 2130837511;
			// aapt resource value: 0x7f020008
			public const int email = 2130837512;
			// aapt resource value: 0x7f020009
			public const int Hospital = 2130837513;
			// aapt resource value: 0x7f02000a
			public const int Icon = 2130837514;
			// aapt resource value: 0x7f02000b
			public const int imei = 2130837515;
			// aapt resource value: 0x7f02000c
			public const int key = 2130837516;
			// aapt resource value: 0x7f02000d
			public const int minus = 2130837517;
			// aapt resource value: 0x7f02000e
			public const int new1 = 2130837518;
			// aapt resource value: 0x7f02000f
			public const int odertaken = 2130837519;
			// aapt resource value: 0x7f020010
			public const int password1 = 2130837520;
			// aapt resource value: 0x7f020011
			public const int pendingsale = 2130837521;
			// aapt resource value: 0x7f020012
			public const int plus = 2130837522;
			// aapt resource value: 0x7f020013
			public const int refresh = 2130837523;
			// aapt resource value: 0x7f020014
			public const int report = 2130837524;
			// aapt resource value: 0x7f020015
			public const int sale = 2130837525;
			// aapt resource value: 0x7f020016
			public const int sale1 = 2130837526;
			// aapt resource value: 0x7f020017
			public const int salesview = 2130837527;
			// aapt resource value: 0x7f020018
			public const int salesview1 = 2130837528;
			// aapt resource value: 0x7f020019
			public const int searchnew = 2130837529;
			// aapt resource value: 0x7f02001a
			public const int SPLASH = 2130837530;
			// aapt resource value: 0x7f02001b
			public const int SPLASH11 = 2130837531;
			// aapt resource value: 0x7f02001c
			public const int sync = 2130837532;
			// aapt resource value: 0x7f02001d
			public const int tab1 = 2130837533;
			// aapt resource value: 0x7f02001e
			public const int user = 2130837534;
			// aapt resource value: 0x7f02001f
			public const int viewcart = 2130837535;
			// aapt resource value: 0x7f020020
			public const int voucher = 2130837536;
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Drawable()
			{
			}
		}
		public partial class Id
		{
			// aapt resource value: 0x7f06004f
			public const int btnNew = 2131099727;
			// aapt resource value: 0x7f060057
			public const int btnOnlineView = 2131099735;
			// aapt resource value: 0x7f060036
			public const int btnReports = 2131099702;
			// aapt resource value: 0x7f060050
			public const int btnSales = 2131099728;
			// aapt resource value: 0x7f06004a
			public const int btnSaveappointment = 2131099722;
			// aapt resource value: 0x7f06004e
			public const int btnView = 2131099726;
			// aapt resource value: 0x7f060056
			public const int btnViewOrders = 2131099734;
			// aapt resource value: 0x7f0600ad
			public const int btnadd = 2131099821;
			// aapt resource value: 0x7f06001d
			public const int btncancel = 2131099677;
			// aapt resource value: 0x7f060029
			public const int btnchangecategory = 2131099689;
			// aapt resource value: 0x7f06001e
			public const int btndelete = 2131099678;
			// aapt resource value: 0x7f060069
			public const int btndemo = 2131099753;
			// aapt resource value: 0x7f060035
			public const int btnlogin = 2131099701;
			// aapt resource value: 0x7f06000c
			public const int btnminus = 2131099660;
			// aapt resource value: 0x7f060068
			public const int btnok = 2131099752;
			// aapt resource value: 0x7f060051
			public const int btnordertaking = 2131099729;
			// aapt resource value: 0x7f06000b
			public const int btnplus = 2131099659;
			// aapt resource value: 0x7f0600ac
			public const int btnsave = 2131099820;
			// aapt resource value: 0x7f06003d
			public const int btnshow = 2131099709;
			// aapt resource value: 0x7f060058
			public const int btnsync = 2131099736;
			// aapt resource value: 0x7f060020
			public const int btnupdatecart = 2131099680;
			// aapt resource value: 0x7f060028
			public const int btnview = 2131099688;
			// aapt resource value: 0x7f06001f
			public const int btnviewcart = 2131099679;
			// aapt resource value: 0x7f060052
			public const int button1 = 2131099730;
			// aapt resource value: 0x7f06005c
			public const int column_header0 = 2131099740;
			// aapt resource value: 0x7f06002f
			public const int column_header1 = 2131099695;
			// aapt resource value: 0x7f060030
			public const int column_header2 = 2131099696;
			// aapt resource value: 0x7f06006e
			public const int gridview = 2131099758;
			// aapt resource value: 0x7f06002e
			public const int idlist = 2131099694;
			// aapt resource value: 0x7f060031
			public const int idlistview = 2131099697;
			// aapt resource value: 0x7f0600a9
			public const int idmop = 2131099817;
			// aapt resource value: 0x7f0600ab
			public const int idsave = 2131099819;
			// aapt resource value: 0x7f0600aa
			public const int idspinnermop = 2131099818;
			// aapt resource value: 0x7f060033
			public const int imageButton1 = 2131099699;
			// aapt resource value: 0x7f06002c
			public const int imgbtn = 2131099692;
			// aapt resource value: 0x7f060049
			public const int layoutexpeceddate = 2131099721;
			// aapt resource value: 0x7f060047
			public const int layoutexpectedorder = 2131099719;
			// aapt resource value: 0x7f060027
			public const int layoutnew = 2131099687;
			// aapt resource value: 0x7f060053
			public const int layoutvouche = 2131099731;
			// aapt resource value: 0x7f060054
			public const int layoutvoucher = 2131099732;
			// aapt resource value: 0x7f06006f
			public const int lblcompany = 2131099759;
			// aapt resource value: 0x7f06007b
			public const int left = 2131099771;
			// aapt resource value: 0x7f060000
			public const int linearLayout5 = 2131099648;
			// aapt resource value: 0x7f060039
			public const int linearLayout6 = 2131099705;
			// aapt resource value: 0x7f060032
			public const int listView = 2131099698;
			// aapt resource value: 0x7f060038
			public const int ll = 2131099704;
			// aapt resource value: 0x7f060037
			public const int progressBar1 = 2131099703;
			// aapt resource value: 0x7f06007d
			public const int rate = 2131099773;
			// aapt resource value: 0x7f06007c
			public const int right = 2131099772;
			// aapt resource value: 0x7f060034
			public const int spinner1 = 2131099700;
			// aapt resource value: 0x7f060055
			public const int spinner2 = 2131099733;
			// aapt resource value: 0x7f060041
			public const int spinnerDepartment = 2131099713;
			// aapt resource value: 0x7f06003f
			public const int spinnerDoctor = 2131099711;
			// aapt resource value: 0x7f06003e
			public const int spinnerHospital = 2131099710;
			// aapt resource value: 0x7f060046
			public const int spinnerStatus = 2131099718;
			// aapt resource value: 0x7f060040
			public const int spinnerType = 2131099712;
			// aapt resource value: 0x7f06000d
			public const int spinnerbatch = 2131099661;
			// aapt resource value: 0x7f06004d
			public const int spinnerdoctor = 2131099725;
			// aapt resource value: 0x7f06004c
			public const int spinnerhospital = 2131099724;
			// aapt resource value: 0x7f06004b
			public const int spinnerstaff = 2131099723;
			// aapt resource value: 0x7f060007
			public const int textView1 = 2131099655;
			// aapt resource value: 0x7f060063
			public const int textView12 = 2131099747;
			// aapt resource value: 0x7f06003c
			public const int textcost = 2131099708;
			// aapt resource value: 0x7f06005b
			public const int txtAmount = 2131099739;
			// aapt resource value: 0x7f06009d
			public const int txtBalanceAmount = 2131099805;
			// aapt resource value: 0x7f06009c
			public const int txtBalanceAmountlabel = 2131099804;
			// aapt resource value: 0x7f06006d
			public const int txtBillAmount = 2131099757;
			// aapt resource value: 0x7f0600a3
			public const int txtCashDisplay = 2131099811;
			// aapt resource value: 0x7f06007f
			public const int txtCashSale = 2131099775;
			// aapt resource value: 0x7f06007e
			public const int txtCashSalelabel = 2131099774;
			// aapt resource value: 0x7f0600a0
			public const int txtCashlabel = 2131099808;
			// aapt resource value: 0x7f060076
			public const int txtCostCentre = 2131099766;
			// aapt resource value: 0x7f060081
			public const int txtCreditSale = 2131099777;
			// aapt resource value: 0x7f060080
			public const int txtCreditSaleLabel = 2131099776;
			// aapt resource value: 0x7f060011
			public const int txtDisc = 2131099665;
			// aapt resource value: 0x7f060010
			public const int txtDiscper = 2131099664;
			// aapt resource value: 0x7f060045
			public const int txtFollowupTime = 2131099717;
			// aapt resource value: 0x7f060044
			public const int txtFollowupdate = 2131099716;
			// aapt resource value: 0x7f060013
			public const int txtGrossdispaly = 2131099667;
			// aapt resource value: 0x7f060012
			public const int txtGrosslabel = 2131099666;
			// aapt resource value: 0x7f06006b
			public const int txtInvDate = 2131099755;
			// aapt resource value: 0x7f06006a
			public const int txtInvNo = 2131099754;
			// aapt resource value: 0x7f060070
			public const int txtMRP = 2131099760;
			// aapt resource value: 0x7f060060
			public const int txtMobile = 2131099744;
			// aapt resource value: 0x7f06005a
			public const int txtName = 2131099738;
			// aapt resource value: 0x7f060072
			public const int txtNetAmount = 2131099762;
			// aapt resource value: 0x7f06001b
			public const int txtNetAmt = 2131099675;
			// aapt resource value: 0x7f06001a
			public const int txtNetlabel = 2131099674;
			// aapt resource value: 0x7f06009e
			public const int txtOrderNo = 2131099806;
			// aapt resource value: 0x7f06006c
			public const int txtParty = 2131099756;
			// aapt resource value: 0x7f06009b
			public const int txtPaymentAmount = 2131099803;
			// aapt resource value: 0x7f06009a
			public const int txtPaymentAmountLabel = 2131099802;
			// aapt resource value: 0x7f06005f
			public const int txtPhone = 2131099743;
			// aapt resource value: 0x7f060078
			public const int txtPrate = 2131099768;
			// aapt resource value: 0x7f06008d
			public const int txtPurchaseCash = 2131099789;
			// aapt resource value: 0x7f06008c
			public const int txtPurchaseCashlabel = 2131099788;
			// aapt resource value: 0x7f06008f
			public const int txtPurchaseCredit = 2131099791;
			// aapt resource value: 0x7f06008e
			public const int txtPurchaseCreditlabel = 2131099790;
			// aapt resource value: 0x7f060093
			public const int txtPurchaseReturnCash = 2131099795;
			// aapt resource value: 0x7f060092
			public const int txtPurchaseReturnCashlabel = 2131099794;
			// aapt resource value: 0x7f060095
			public const int txtPurchaseReturnCredit = 2131099797;
			// aapt resource value: 0x7f060094
			public const int txtPurchaseReturnCreditlabel = 2131099796;
			// aapt resource value: 0x7f060097
			public const int txtPurchaseReturnTotal = 2131099799;
			// aapt resource value: 0x7f060096
			public const int txtPurchaseReturnTotallabel = 2131099798;
			// aapt resource value: 0x7f060091
			public const int txtPurchaseTotal = 2131099793;
			// aapt resource value: 0x7f060090
			public const int txtPurchaseTotallabel = 2131099792;
			// aapt resource value: 0x7f060008
			public const int txtQOD = 2131099656;
			// aapt resource value: 0x7f06007a
			public const int txtQOH = 2131099770;
			// aapt resource value: 0x7f060085
			public const int txtQuickCash = 2131099781;
			// aapt resource value: 0x7f060084
			public const int txtQuickCashlabel = 2131099780;
			// aapt resource value: 0x7f060071
			public const int txtRate = 2131099761;
			// aapt resource value: 0x7f0600a2
			public const int txtRateDiscDisplay = 2131099810;
			// aapt resource value: 0x7f06009f
			public const int txtRateDisclabel = 2131099807;
			// aapt resource value: 0x7f060006
			public const int txtRatehead = 2131099654;
			// aapt resource value: 0x7f060003
			public const int txtRateheadlabel = 2131099651;
			// aapt resource value: 0x7f060099
			public const int txtReceiptAmount = 2131099801;
			// aapt resource value: 0x7f060098
			public const int txtReceiptAmountLabel = 2131099800;
			// aapt resource value: 0x7f060082
			public const int txtSaleTotalLabel = 2131099778;
			// aapt resource value: 0x7f060075
			public const int txtSalesAmount = 2131099765;
			// aapt resource value: 0x7f060087
			public const int txtSalesReturnCash = 2131099783;
			// aapt resource value: 0x7f060086
			public const int txtSalesReturnCashlabel = 2131099782;
			// aapt resource value: 0x7f060089
			public const int txtSalesReturnCredit = 2131099785;
			// aapt resource value: 0x7f060088
			public const int txtSalesReturnCreditlabel = 2131099784;
			// aapt resource value: 0x7f06008b
			public const int txtSalesReturnTotal = 2131099787;
			// aapt resource value: 0x7f06008a
			public const int txtSalesReturnTotallabel = 2131099786;
			// aapt resource value: 0x7f060083
			public const int txtSalesTotal = 2131099779;
			// aapt resource value: 0x7f060074
			public const int txtServiceAmount = 2131099764;
			// aapt resource value: 0x7f060079
			public const int txtSrate = 2131099769;
			// aapt resource value: 0x7f060016
			public const int txtTaxablelabel = 2131099670;
			// aapt resource value: 0x7f060005
			public const int txtTaxhead = 2131099653;
			// aapt resource value: 0x7f060002
			public const int txtTaxheadlabel = 2131099650;
			// aapt resource value: 0x7f060018
			public const int txtTaxlabel = 2131099672;
			// aapt resource value: 0x7f060043
			public const int txtTime = 2131099715;
			// aapt resource value: 0x7f060077
			public const int txtUnit = 2131099767;
			// aapt resource value: 0x7f060024
			public const int txtaddress = 2131099684;
			// aapt resource value: 0x7f060009
			public const int txtbatchcodelabel = 2131099657;
			// aapt resource value: 0x7f060026
			public const int txtcategory = 2131099686;
			// aapt resource value: 0x7f0600a6
			public const int txtcessdisplay = 2131099814;
			// aapt resource value: 0x7f0600a4
			public const int txtcesslabel = 2131099812;
			// aapt resource value: 0x7f060065
			public const int txtclientid = 2131099749;
			// aapt resource value: 0x7f060064
			public const int txtcloudname = 2131099748;
			// aapt resource value: 0x7f06002d
			public const int txtcname = 2131099693;
			// aapt resource value: 0x7f0600b0
			public const int txtcostcenter = 2131099824;
			// aapt resource value: 0x7f060022
			public const int txtcustomer = 2131099682;
			// aapt resource value: 0x7f060042
			public const int txtdate = 2131099714;
			// aapt resource value: 0x7f060015
			public const int txtdiscdispaly = 2131099669;
			// aapt resource value: 0x7f060014
			public const int txtdisclabel = 2131099668;
			// aapt resource value: 0x7f06000f
			public const int txtdiscper = 2131099663;
			// aapt resource value: 0x7f060067
			public const int txtemail = 2131099751;
			// aapt resource value: 0x7f060048
			public const int txtexpectedorder = 2131099720;
			// aapt resource value: 0x7f06001c
			public const int txtforspace = 2131099676;
			// aapt resource value: 0x7f06003a
			public const int txtfrom = 2131099706;
			// aapt resource value: 0x7f06005d
			public const int txtid = 2131099741;
			// aapt resource value: 0x7f06002b
			public const int txtitem = 2131099691;
			// aapt resource value: 0x7f060021
			public const int txtitemname = 2131099681;
			// aapt resource value: 0x7f060004
			public const int txtitemnamehead = 2131099652;
			// aapt resource value: 0x7f060001
			public const int txtitemnameheadlabel = 2131099649;
			// aapt resource value: 0x7f060066
			public const int txtmobile = 2131099750;
			// aapt resource value: 0x7f06005e
			public const int txtname = 2131099742;
			// aapt resource value: 0x7f060023
			public const int txtpartyGSTIN = 2131099683;
			// aapt resource value: 0x7f060062
			public const int txtpassword = 2131099746;
			// aapt resource value: 0x7f060025
			public const int txtphone = 2131099685;
			// aapt resource value: 0x7f0600b2
			public const int txtprate = 2131099826;
			// aapt resource value: 0x7f06000a
			public const int txtqty = 2131099658;
			// aapt resource value: 0x7f0600ae
			public const int txtrate = 2131099822;
			// aapt resource value: 0x7f0600b3
			public const int txtsrate = 2131099827;
			// aapt resource value: 0x7f060019
			public const int txttaxAmt = 2131099673;
			// aapt resource value: 0x7f060017
			public const int txttaxableAmt = 2131099671;
			// aapt resource value: 0x7f0600a7
			public const int txttaxabledisplay = 2131099815;
			// aapt resource value: 0x7f0600a5
			public const int txttaxablelabel = 2131099813;
			// aapt resource value: 0x7f0600a8
			public const int txttaxdisplay = 2131099816;
			// aapt resource value: 0x7f06003b
			public const int txtto = 2131099707;
			// aapt resource value: 0x7f0600af
			public const int txttotal = 2131099823;
			// aapt resource value: 0x7f0600a1
			public const int txttotalGrossDisplay = 2131099809;
			// aapt resource value: 0x7f060073
			public const int txttype = 2131099763;
			// aapt resource value: 0x7f0600b1
			public const int txtunit = 2131099825;
			// aapt resource value: 0x7f060061
			public const int txtusername = 2131099745;
			// aapt resource value: 0x7f06000e
			public const int txtviewdiscAmtlabel = 2131099662;
			// aapt resource value: 0x7f060059
			public const int viewitems = 2131099737;
			// aapt resource value: 0x7f06002a
			public const int wrapper = 2131099690;
			// aapt resource value: 0x7f0600b4
			public const int BALANCEAMOUNT = 2131099828;
			// aapt resource value: 0x7f0600b5
			public const int CASHPURCHASE = 2131099829;
			// aapt resource value: 0x7f0600b6
			public const int CASHSALE = 2131099830;
			// aapt resource value: 0x7f0600b7
			public const int CREDITESALE = 2131099831;
			// aapt resource value: 0x7f0600b8
			public const int CREDITPURCHASE = 2131099832;
			// aapt resource value: 0x7f0600b9
			public const int MainLayout = 2131099833;
			// aapt resource value: 0x7f0600ba
			public const int PAYMENTAMOUNT = 2131099834;
			// aapt resource value: 0x7f0600bb
			public const int PURCHASERETURNCASH = 2131099835;
			// aapt resource value: 0x7f0600bc
			public const int PURCHASERETURNCREDIT = 2131099836;
			// aapt resource value: 0x7f060113
			public const int PURCHASERETURNTOTAL = 2131099923;
			// aapt resource value: 0x7f0600bd
			public const int PURCHASETOTAL = 2131099837;
			// aapt resource value: 0x7f0600be
			public const int QOD = 2131099838;
			// aapt resource value: 0x7f0600bf
			public const int QUICKCASH = 2131099839;
			// aapt resource value: 0x7f0600c0
			public const int RECEIPTAMOUNT = 2131099840;
			// aapt resource value: 0x7f0600c1
			public const int SALESRETURNCASH = 2131099841;
			// aapt resource value: 0x7f0600c2
			public const int SALESRETURNCREDIT = 2131099842;
			// aapt resource value: 0x7f0600c3
			public const int SALESRETURNTOTAL = 2131099843;
			// aapt resource value: 0x7f0600c4
			public const int SALETOTAL = 2131099844;
			// aapt resource value: 0x7f0600c5
			public const int amount = 2131099845;
			// aapt resource value: 0x7f0600c6
			public const int bar = 2131099846;
			// aapt resource value: 0x7f0600c7
			public const int batchtextview = 2131099847;
			// aapt resource value: 0x7f0600c8
			public const int btn = 2131099848;
			// aapt resource value: 0x7f0600c9
			public const int btnAdd = 2131099849;
			// aapt resource value: 0x7f0600ca
			public const int btnCancel = 2131099850;
			// aapt resource value: 0x7f0600cb
			public const int btnPlus = 2131099851;
			// aapt resource value: 0x7f0600cc
			public const int btnSave = 2131099852;
			// aapt resource value: 0x7f0600cd
			public const int btnUpdateCart = 2131099853;
			// aapt resource value: 0x7f0600ce
			public const int btnViewCart = 2131099854;
			// aapt resource value: 0x7f0600cf
			public const int btnnew = 2131099855;
			// aapt resource value: 0x7f0600d0
			public const int btnonlinesale = 2131099856;
			// aapt resource value: 0x7f0600d1
			public const int btnorder = 2131099857;
			// aapt resource value: 0x7f0600d2
			public const int btnregister = 2131099858;
			// aapt resource value: 0x7f0600d3
			public const int btnreport = 2131099859;
			// aapt resource value: 0x7f0600d4
			public const int btnsales = 2131099860;
			// aapt resource value: 0x7f0600d5
			public const int btnviewItems = 2131099861;
			// aapt resource value: 0x7f0600d6
			public const int changecategory = 2131099862;
			// aapt resource value: 0x7f0600d7
			public const int clientid = 2131099863;
			// aapt resource value: 0x7f0600d8
			public const int cloudname = 2131099864;
			// aapt resource value: 0x7f0600d9
			public const int demo = 2131099865;
			// aapt resource value: 0x7f0600da
			public const int doctor = 2131099866;
			// aapt resource value: 0x7f0600db
			public const int giqty1 = 2131099867;
			// aapt resource value: 0x7f0600dc
			public const int giqty2 = 2131099868;
			// aapt resource value: 0x7f0600dd
			public const int hospital = 2131099869;
			// aapt resource value: 0x7f0600de
			public const int imgsrch = 2131099870;
			// aapt resource value: 0x7f0600df
			public const int itemname = 2131099871;
			// aapt resource value: 0x7f0600e0
			public const int layout1 = 2131099872;
			// aapt resource value: 0x7f0600e1
			public const int layoutexpecteddate = 2131099873;
			// aapt resource value: 0x7f0600e2
			public const int linearLayout1 = 2131099874;
			// aapt resource value: 0x7f0600e3
			public const int linearLayout3 = 2131099875;
			// aapt resource value: 0x7f0600e4
			public const int linearsaveView2 = 2131099876;
			// aapt resource value: 0x7f0600e5
			public const int linearsaveView3 = 2131099877;
			// aapt resource value: 0x7f0600e6
			public const int linearsaveView4 = 2131099878;
			// aapt resource value: 0x7f0600e7
			public const int list = 2131099879;
			// aapt resource value: 0x7f0600e8
			public const int listView1 = 2131099880;
			// aapt resource value: 0x7f0600e9
			public const int listcategory = 2131099881;
			// aapt resource value: 0x7f0600ea
			public const int loginbutton = 2131099882;
			// aapt resource value: 0x7f0600eb
			public const int loginlayout = 2131099883;
			// aapt resource value: 0x7f0600ec
			public const int lstview = 2131099884;
			// aapt resource value: 0x7f0600ed
			public const int noteContents = 2131099885;
			// aapt resource value: 0x7f0600ee
			public const int noteTitle = 2131099886;
			// aapt resource value: 0x7f0600ef
			public const int password = 2131099887;
			// aapt resource value: 0x7f0600f0
			public const int progressbar1 = 2131099888;
			// aapt resource value: 0x7f0600f1
			public const int qty = 2131099889;
			// aapt resource value: 0x7f0600f2
			public const int saveAppointment = 2131099890;
			// aapt resource value: 0x7f0600f3
			public const int search = 2131099891;
			// aapt resource value: 0x7f0600f4
			public const int sno = 2131099892;
			// aapt resource value: 0x7f0600f5
			public const int spdepartment = 2131099893;
			// aapt resource value: 0x7f0600f6
			public const int spstatus = 2131099894;
			// aapt resource value: 0x7f0600f7
			public const int sptype = 2131099895;
			// aapt resource value: 0x7f0600f8
			public const int staff = 2131099896;
			// aapt resource value: 0x7f0600f9
			public const int textView2 = 2131099897;
			// aapt resource value: 0x7f0600fa
			public const int textView3 = 2131099898;
			// aapt resource value: 0x7f0600fb
			public const int textView4 = 2131099899;
			// aapt resource value: 0x7f0600fc
			public const int textview1 = 2131099900;
			// aapt resource value: 0x7f0600fd
			public const int time_created = 2131099901;
			// aapt resource value: 0x7f0600fe
			public const int txtCname = 2131099902;
			// aapt resource value: 0x7f0600ff
			public const int txtCustomer = 2131099903;
			// aapt resource value: 0x7f060100
			public const int txtFollowuptime = 2131099904;
			// aapt resource value: 0x7f060101
			public const int txtGSTIN = 2131099905;
			// aapt resource value: 0x7f060102
			public const int txtItemdisc = 2131099906;
			// aapt resource value: 0x7f060103
			public const int txtRefNo = 2131099907;
			// aapt resource value: 0x7f060300
			public const int txtcgst = 2131100416;
			// aapt resource value: 0x7f060104
			public const int txtdisc = 2131099908;
			// aapt resource value: 0x7f060105
			public const int txtfdate = 2131099909;
			// aapt resource value: 0x7f060106
			public const int txtgross = 2131099910;
			// aapt resource value: 0x7f060301
			public const int txtigst = 2131100417;
			// aapt resource value: 0x7f060107
			public const int txtitemename = 2131099911;
			// aapt resource value: 0x7f060108
			public const int txtnetamt = 2131099912;
			// aapt resource value: 0x7f060302
			public const int txtsgst = 2131100418;
			// aapt resource value: 0x7f060109
			public const int txtsrch = 2131099913;
			// aapt resource value: 0x7f06010a
			public const int txttax = 2131099914;
			// aapt resource value: 0x7f06010b
			public const int txttaxable = 2131099915;
			// aapt resource value: 0x7f06010c
			public const int txttaxableamount = 2131099916;
			// aapt resource value: 0x7f06010d
			public const int txttaxableamt = 2131099917;
			// aapt resource value: 0x7f06010e
			public const int txttime = 2131099918;
			// aapt resource value: 0x7f06010f
			public const int txttodate = 2131099919;
			// aapt resource value: 0x7f060110
			public const int txttotalDisc = 2131099920;
			// aapt resource value: 0x7f060111
			public const int txttotalrateDisc = 2131099921;
			// aapt resource value: 0x7f060112
			public const int username = 2131099922;
			// aapt resource value: 0x7f060114
			public const int btnenquiry = 2131099924;
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Id()
			{
			}
		}
		public partial class Layout
		{
			// aapt resource value: 0x7f030000
			public const int cart = 2130903040;
			// aapt resource value: 0x7f030001
			public const int cart1 = 2130903041;
			// aapt resource value: 0x7f030002
			public const int category = 2130903042;
			// aapt resource value: 0x7f030003
			public const int columnarreport = 2130903043;
			// aapt resource value: 0x7f030004
			public const int company = 2130903044;
			// aapt resource value: 0x7f030005
			public const int customer2 = 2130903045;
			// aapt resource value: 0x7f030006
			public const int datefilter = 2130903046;
			// aapt resource value: 0x7f030007
			public const int enquiryappointment = 2130903047;
			// aapt resource value: 0x7f030008
			public const int enquirystaff = 2130903048;
			// aapt resource value: 0x7f030009
			public const int enquiryviewappointment = 2130903049;
			// aapt resource value: 0x7f03000a
			public const int heading = 2130903050;
			// aapt resource value: 0x7f03000b
			public const int headingorder = 2130903051;
			// aapt resource value: 0x7f03000c
			public const int item = 2130903052;
			// aapt resource value: 0x7f03000d
			public const int ItemSummarylayout = 2130903053;
			// aapt resource value: 0x7f03000e
			public const int ItemSummaryReport = 2130903054;
			// aapt resource value: 0x7f03000f
			public const int ledgerlayout = 2130903055;
			// aapt resource value: 0x7f030010
			public const int ledgerreport = 2130903056;
			// aapt resource value: 0x7f030011
			public const int login = 2130903057;
			// aapt resource value: 0x7f030012
			public const int Main = 2130903058;
			// aapt resource value: 0x7f030013
			public const int onlinesaleview = 2130903059;
			// aapt resource value: 0x7f030014
			public const int report = 2130903060;
			// aapt resource value: 0x7f030015
			public const int reportheading = 2130903061;
			// aapt resource value: 0x7f030016
			public const int salesitemlayout = 2130903062;
			// aapt resource value: 0x7f030017
			public const int salesitemreport = 2130903063;
			// aapt resource value: 0x7f030018
			public const int SalesServiceSummaryLayout = 2130903064;
			// aapt resource value: 0x7f030019
			public const int SalesServiceSummaryReport = 2130903065;
			// aapt resource value: 0x7f03001a
			public const int spinnerlayout = 2130903066;
			// aapt resource value: 0x7f03001b
			public const int spinnerview = 2130903067;
			// aapt resource value: 0x7f03001c
			public const int StockItemReport = 2130903068;
			// aapt resource value: 0x7f03001d
			public const int StockSummaryLayout = 2130903069;
			// aapt resource value: 0x7f03001e
			public const int tableview = 2130903070;
			// aapt resource value: 0x7f03001f
			public const int transactionLayout = 2130903071;
			// aapt resource value: 0x7f030020
			public const int transactionreport = 2130903072;
			// aapt resource value: 0x7f030021
			public const int viewcartlist = 2130903073;
			// aapt resource value: 0x7f030022
			public const int viewcartlist1 = 2130903074;
			// aapt resource value: 0x7f030023
			public const int viewcarttable = 2130903075;
			// aapt resource value: 0x7f030024
			public const int viewcustomerpendingorder = 2130903076;
			// aapt resource value: 0x7f030025
			public const int viewdetail = 2130903077;
			// aapt resource value: 0x7f030026
			public const int viewonlinesale = 2130903078;
			// aapt resource value: 0x7f030027
			public const int viewstockitem = 2130903079;
			// aapt resource value: 0x7f030028
			public const int viewstockitemoffline = 2130903080;
			// aapt resource value: 0x7f030029
			public const int CategoryContent = 2130903081;
			// aapt resource value: 0x7f03002a
			public const int ItemSummaryreport = 2130903082;
			// aapt resource value: 0x7f03002b
			public const int ItemSummarytrn = 2130903083;
			// aapt resource value: 0x7f03002c
			public const int SalesView = 2130903084;
			// aapt resource value: 0x7f03002d
			public const int SalesviewRow = 2130903085;
			// aapt resource value: 0x7f03002e
			public const int StockItemSummary = 2130903086;
			// aapt resource value: 0x7f03002f
			public const int SuperAwesomeCardLayout = 2130903087;
			// aapt resource value: 0x7f030030
			public const int TransactionRow = 2130903088;
			// aapt resource value: 0x7f030031
			public const int TransactionSummary = 2130903089;
			// aapt resource value: 0x7f030032
			public const int Transaction_Item = 2130903090;
			// aapt resource value: 0x7f030033
			public const int ViewStockItem = 2130903091;
			// aapt resource value: 0x7f030034
			public const int _4NoteRow = 2130903092;
			// aapt resource value: 0x7f030035
			public const int _7List_Item = 2130903093;
			// aapt resource value: 0x7f030036
			public const int addcart = 2130903094;
			// aapt resource value: 0x7f030037
			public const int appointmentrows = 2130903095;
			// aapt resource value: 0x7f030038
			public const int cartcustomRow = 2130903096;
			// aapt resource value: 0x7f030039
			public const int cartgridrows = 2130903097;
			// aapt resource value: 0x7f03003a
			public const int cartnew = 2130903098;
			// aapt resource value: 0x7f03003b
			public const int company_row = 2130903099;
			// aapt resource value: 0x7f03003c
			public const int datepicker = 2130903100;
			// aapt resource value: 0x7f03003d
			public const int enquirystafflist = 2130903101;
			// aapt resource value: 0x7f03003e
			public const int itemsearchpage = 2130903102;
			// aapt resource value: 0x7f03003f
			public const int lookup = 2130903103;
			// aapt resource value: 0x7f030040
			public const int orderhead = 2130903104;
			// aapt resource value: 0x7f030041
			public const int outstandingamount = 2130903105;
			// aapt resource value: 0x7f030042
			public const int reportmenu = 2130903106;
			// aapt resource value: 0x7f030043
			public const int rowlayout = 2130903107;
			// aapt resource value: 0x7f030044
			public const int salesaddeditems = 2130903108;
			// aapt resource value: 0x7f030045
			public const int sample_list_item = 2130903109;
			// aapt resource value: 0x7f030046
			public const int showcartitems = 2130903110;
			// aapt resource value: 0x7f030047
			public const int spinner = 2130903111;
			// aapt resource value: 0x7f030048
			public const int superawesomemodelRow = 2130903112;
			// aapt resource value: 0x7f030049
			public const int support_simple_spinner_dropdown_item = 2130903113;
			// aapt resource value: 0x7f03004a
			public const int viewcart = 2130903114;
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Layout()
			{
			}
		}
		public partial class String
		{
			// aapt resource value: 0x7f040000
			public const int ApplicationName = 2130968576;
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
