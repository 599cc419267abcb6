/*
 * Holds the client's interface text in static string fields and fills them from one of four
 * built-in tables, chosen by a language index of 0, 1 or 2 together with the server flags on
 * Canvas. At start, init reads the saved index from record storage under "A3Dlanguage", or loads
 * English and opens a language picker. It then loads the matching table through switchLang and
 * restores or resets the daily play-time record kept under "A3DcheckHour". changeLange and
 * saveLange store a new choice, which takes effect at once only before isStartGame is set. After
 * that, reloadLange or a fresh init reads the choice back. getPathLange and getTypePathLange turn
 * the current index into the language part of resource paths.
 */
using System;

/// <summary>
/// Every member is static, so the process has one copy of the language index, the play-time
/// counters and each string. Any code reading a string field sees the value from whichever table
/// was loaded last, and a table switch changes the text for every reader at once.
/// </summary>
public class MyTT
{
	/// <summary>
	/// Index of the loaded table: 0, 1 or 2, matching the LANGE_ constants. It is -1 until init,
	/// reloadLange or changeLange sets it. init maps a stored value outside 0..2 to 1, and
	/// getPathLange maps values above 2 to 1. switchLang has no case for a value outside 0..2, so
	/// such a value loads no table.
	/// </summary>
	public static int curLange = -1;

	/// <summary>
	/// Index values shared by switchLang, the stored record and langeStr. 0 selects the Vietnamese
	/// table and 1 the English one. 2 selects the Indonesian one, or the Spanish one when
	/// Canvas.isSVWorld is set. The methods below compare against the literals 0, 1 and 2 rather
	/// than these names, so the constants and those literals have to agree.
	/// </summary>
	public const int LANGE_ENG = 1;
	public const int LANGE_VIET = 0;
	public const int LANGE_INDO = 2;
	/// <summary>
	/// Display names for the picker, in language-index order: entry 0 for index 0 and so on. On the
	/// world server init assigns a new three-entry array with "Spanish" at position 2. Because the
	/// array is replaced rather than edited, a reference taken before init keeps the old names.
	/// </summary>
	public static string[] langeStr = new string[]
	{
		"Tiếng Việt",
		"English",
		"Indonesian"
	};
	/// <summary>
	/// Has the same value as LANGE_INDO. Index 2 means Spanish on the world server and Indonesian
	/// elsewhere, so one stored record value picks a different table depending on Canvas.isSVWorld.
	/// </summary>
	public const int LANGE_SPAN = 2;
	/// <summary>
	/// Set to true only when a stored language choice was found at start, or by reloadLange on the
	/// Indonesian and world servers. While it is false, changeLange loads a new table at once.
	/// While it is true, changeLange only writes the choice, and it compares against the stored
	/// record rather than curLange. init clears it on entry, so the Indonesian early exit leaves it
	/// false.
	/// </summary>
	public static bool isStartGame = false;
	public static string textLimitTime = string.Empty;
	public static bool checkTimePlay = false;
	/// <summary>
	/// Day of the month, 1 to 31, that timePlay counts for. init compares it with today's day and
	/// resets the count when they differ. saveCheckHour stores it in one signed byte, which holds
	/// any of those values.
	/// </summary>
	public static int dayPlay = 0;
	/// <summary>
	/// Play time counted for dayPlay. init sets it from storage or to 0 on a new day, and
	/// saveCheckHour writes it as a 16-bit short, so a value above 32767 wraps when cast. No method
	/// in this class increments it; it only changes here through init's restore and reset.
	/// </summary>
	public static int timePlay = 0;
	/// <summary>
	/// Limit compared with timePlay in saveCheckHour. Once timePlay reaches it, saves start
	/// reporting the count to the server through GlobalService. Setting it to 0 or below turns that
	/// reporting off, because the first test in saveCheckHour requires a value above 0.
	/// </summary>
	public static int timePlayMax = 1440;
	/// <summary>
	/// Counts saveCheckHour calls since the last report. It starts at 5 and rises on every save,
	/// and only a report resets it, so the first save after start that finds the limit reached
	/// reports at once. After a report it restarts at 0, and the next report comes on the fifth
	/// save after that.
	/// </summary>
	public static int timeSendSV = 5;
	/// <summary>
	/// Each string field from here on holds one piece of interface text. All are null until
	/// switchLang loads a table. A table method overwrites only the fields it assigns, so a field a
	/// table leaves out keeps the text from the table loaded before it, or stays null if none was.
	/// </summary>
	public static string matkhau;
	public static string chapnhan;
	public static string tenphong;
	public static string theloai;
	public static string huybo;
	public static string tennhanvat;
	public static string sinhnhat;
	public static string gioitinh;
	public static string trangphuc;
	public static string taonhanvat;
	public static string k4;
	public static string bongbong;
	public static string chedo;
	public static string nhaydon;
	public static string nhaycapdoi;
	public static string nhaynhom;
	public static string tatca;
	public static string phongcho;
	public static string mua;
	public static string kieu;
	public static string nhac;
	public static string dokho;
	public static string sanNhay ;
	public static string capdo;
	public static string agree;
	public static string refused;
	public static string hang;
	public static string diem;
	public static string danhgia;
	public static string vang;
	public static string kinhnghiem;
	public static string cup;
	public static string chucnang;
	public static string sudung;
	public static string thoigiantrong;
	/// <summary>
	/// Lower-case time-unit words for durations. The capitalized Ngay, Thang and Nam declared
	/// further down are separate fields with their own values in each table, so changing one set
	/// does not change the other.
	/// </summary>
	public static string ngay;
	public static string gio;
	public static string phut;
	public static string giay;
	public static string de;
	public static string kho;
	public static string ratkho;
	public static string chon;
	public static string chontatca;
	public static string taikhoan;
	public static string dangnhap;
	public static string DANGNHAP;
	public static string nhaplaimatkhau;
	/// <summary>
	/// Fixed duration labels with the number inside the text, for example "3 days", "1 month" and
	/// "1 week" in the English table. The number is part of the string, so a different duration
	/// needs its own field in every table.
	/// </summary>
	public static string ngay3;
	public static string thang1;
	public static string tuan1;
	public static string vinhvien;
	public static string banDaMuaVatPhamThanhCong;
	public static string baihat;
	public static string casi;
	public static string loai;
	public static string ngaysudung ;
	public static string nhacnen;
	public static string nhacsan;
	public static string sfx;
	public static string hieuungchung;
	public static string hieuungsannhay;
	public static string macdinh;
	public static string vudieusoidong;
	public static string dangtai;
	public static string chucnangdangduocxaydung;
	public static string chatluongdohoa;
	public static string dohoa;
	public static string ratcao;
	public static string cao;
	public static string trungbinh;
	public static string thap;
	public static string ratthap;
	public static string hoinhom;
	public static string danhhieu;
	public static string gioithieubanthan;
	public static string ten;
	public static string tanthu;
	public static string banduoc;
	public static string giaodich;
	public static string huygiaodich;
	public static string giatri;
	/// <summary>
	/// Separate from giatri. In the Vietnamese and English tables it holds a per-unit wording
	/// ("value / unit" in English), while giatri holds the plain word.
	/// </summary>
	public static string giatri_donvi;
	public static string soluong;
	public static string thietlap;
	public static string hieuungamthanh;
	public static string taikhoanchuaduocdangky;
	public static string chuaduocbaomat;
	public static string tudong;
	public static string dong;
	public static string doneSMS;
	public static string failSMS;
	/// <summary>
	/// Several of these fields hold sentence pieces rather than whole messages. In the Vietnamese
	/// and English tables bancomuonmua ends with a space and voigia begins with one, and conlai,
	/// lencapdo, cosucchua and detangcho carry similar edge spaces or colons. Text placed next to
	/// them depends on that spacing.
	/// </summary>
	public static string bancomuonmua;
	public static string voigia;
	public static string detangcho;
	public static string odat;
	public static string conlai;
	public static string dathuhoachduoc;
	public static string danhsach ;
	public static string soluongbankovuotquasoluonghientai;
	public static string giaodichthanhcong;
	public static string giaodichkothanhcong;
	public static string sotienthuduoc;
	public static string muonketbanvoiban;
	public static string dongyketbanvoiban;
	public static string banbichuphongmoirangoai;
	public static string koTheDatOViTriHienTai;
	public static string koconnguoichoitrongphong;
	public static string bancomuonnangcap;
	public static string lencapdo;
	public static string cosucchua;
	/// <summary>
	/// Currency names come in lower-case and capitalized pairs: luong/Luong, luongkhoa/LuongKhoa
	/// and xu/Xu, plus gem/Gem further down. Each of the four tables sets both fields of every
	/// pair, so a caller picks the casing by choosing the field, and the loaded table decides
	/// whether the two actually differ.
	/// </summary>
	public static string LuongKhoa;
	public static string Luong;
	public static string Xu;
	public static string luongkhoa;
	public static string luong;
	public static string xu;
	public static string free;
	public static string tinden;
	public static string clan;
	public static string otrong;
	public static string lienketixdelio;
	public static string lienketfacebook;
	public static string dangnhaptaikhoanthanhcong;
	public static string dangnhaptkfbthanhcong;
	public static string xoataikhoanimeilogintkteam1;
	public static string xoataikhoanimeilogintkteam2;
	public static string kothethuchienyeucaunay;
	public static string ngayhethan;
	public static string sudungtaikhoan;
	public static string dangsudungtk;
	public static string vucong ;
	public static string lamvuon;
	public static string bancomuonxoa;
	public static string rakhoidanhsach;
	public static string kocodotrongruong;
	public static string topserver;
	public static string moivaophongnhay;
	public static string boy;
	public static string girl;
	public static string vuotquakytuchophep;
	public static string tuychinhphimbam;
	public static string capdomokhoa;
	
	/// <summary>
	/// Home-visit and gift messages. In the Vietnamese, English and Spanish tables MuonMoiBanVeNha
	/// and DaVeNhaBan begin with a space, and KoTheVaoNhaCua ends with one, so they read as the
	/// part of a sentence before or after a player name.
	/// </summary>
	public static string MuonMoiBanVeNha;
	public static string DaVeNhaBan;
	public static string KoTheVaoNhaCua ;
	public static string BanMuonThoatGame;
	public static string BanMuonTangQua;
	public static string cho;
	public static string SaiMatKhauVuiLongDangNhapLai;
	public static string tangquacho;
	public static string thanhcong;
	public static string tangchoban;
	public static string tangcho;
	public static string bankodutien;
	public static string thoihan;
	public static string kinhnghiem1;
	public static string dangketnoifb;
	public static string maphong;
	public static string KhoangCach;
	public static string DiaChi;
	public static string KoXacDinh;
	public static string NapLuongTheCao;
	public static string seri;
	public static string mathe;
	
	/// <summary>
	/// Download and data prompts. tongDungLuongDuLieu, DungLuong and BanMuonTaiBaiHat carry edge
	/// spaces in the Vietnamese and English tables, so a song name or size can sit directly beside
	/// them.
	/// </summary>
	public static string BanMuonCapNhatduLieu;
	public static string BanMuonKhoiKhoiDongLai;
	public static string bandamua;
	public static string tongDungLuongDuLieu;
	public static string tongdiem;
	public static string diemtim;
	
	public static string bancomuonmohopqua ;
	public static string voisoluong;
	public static string mo;
	public static string danhsachnv;
	public static string nhannv;
	public static string huynv;
	public static string nhanqua;
	public static string bancomuonhuynv;
	public static string chonbannhay;
	public static string bandanhannv;
	
	public static string BanMuonTaiBaiHat;
	public static string DungLuong;
	public static string DangTaiNhacXinChoTrongGiayLat;
	public static string TaiDuLieu;
	public static string KoThayPhanHoiTuMayChu;
	public static string DangLayThongTin;
	public static string BanMuonDungTaiDuLieu;
	public static string stop;
	public static string DangKetNoiLai ;
	
	public static string yeucauthatbai;
	public static string DaGuiyeuCauKetBan;
	public static string DaGuiXinDenThamNha;
	public static string DaGuiMoiDenThamNha;
	
	public static string BanMuonBan ;
	public static string BanMuonXemLaiHuongDanNhay;
	public static string BanMuonBoQuaHuongDanNhay;
	public static string ketbanvachat;
	public static string TimBan;
	public static string hinhthucdangnhapixdelio;
	public static string hinhthucdangnhapfacebook;
	public static string BanMuonDungHoatDongHienTai;
	public static string KhongConChoTrong;
	public static string chung;
	public static string chat;
	public static string guibuzzdenban;
	
	/// <summary>
	/// Short dialog words such as yes, no, cancel, selectt, invite and OK. Each table sets them
	/// along with the long messages, so button captions switch language together with the rest of
	/// the text. In the Spanish table OK holds a word rather than "OK".
	/// </summary>
	public static string DiChuyenDenPhongMuonSOnHoacLatGach ;
	public static string yes;
	public static string no;
	public static string cancel;
	public static string selectt;
	public static string invite;
	public static string phong;
	
	public static string OK;
	public static string pleaseWait;
	
	public static string login;
	public static string register;
	public static string buy;
	
	public static string chuaNhapDuThongTin;
	public static string chuacapnhathinhanh;
	public static string reporthinhanhxau;
	/// <summary>
	/// Written both by changeLange, in the language being chosen, and by each of the four table
	/// methods, in that table's own language. Whichever ran last decides the text, so after a
	/// pre-start switch it holds the loaded table's sentence, not the one changeLange set.
	/// </summary>
	public static string KhoiDongLaiDeDoiNgonNgu ;
	public static string Bat;
	public static string Tat ;
	
	public static string KiemTraMuaHangTrongStore;
	public static string MuaHangThanhCong;
	public static string MuaHangThatBai;
	public static string BamVaoQuangCaoDeNhanKimCuong;
	
	public static string BanMuonHuyNhiemVu;
	public static string MatKetNoi;
	
	public static string nhapkodung;
	public static string thongtin;
	public static string nangcapthanhcong;
	public static string gioihankytu160;
	
	public static string SoanTinNhan;
	public static string GuiDen ;
	
	public static string EmailSDT;
	public static string TaiKhoanSeKoDcBaoMat;
	
	public static string BanMuonDangKyTk ;
	public static string BanMuonXoaFileLuuNay;
	
	public static string DaLuuVanNhay;
	
	public static string ChoiMoi;
	public static string ChoiNhanh;
	public static string BanMuonTaoNhanVatMoi;
	public static string NhanVatCuSeBiXoa ;
	
	/// <summary>
	/// Clan-related labels. In each of the four tables createClan, joinClan, listClan and the other
	/// clan labels hold text with the word FAM. clan and hoinhom are separate fields with their own
	/// values.
	/// </summary>
	public static string createClan;
	public static string joinClan;
	public static string listClan ;
	public static string clanName;
	public static string chuClan;
	public static string phoClan;
	public static string thanhvien;
	public static string thongbaoclan;
	public static string lvClan;
	public static string myClan;
	public static string rankClan;
	public static string searchClan;
	public static string gem;
	public static string Gem;
	public static string nhiemvu;
	public static string cuahang;
	public static string roiclan;
	public static string quanly;
	public static string donggop;
	public static string chuataoclan;
	public static string chuacodulieu ;
	public static string bancomuonroiclan;
	public static string bancomuonhuyclan;
	public static string admin;
	public static string fam;
	public static string thamnhaban;
	public static string nhamau;
	public static string huyclan;
	public static string kotimthay;
	
	public static string BanMuonXemQuangCao;
	public static string XinChoGiayLatDeTaiQC;
	public static string HienTaiKoCoQC;
	
	public static string tong;
	public static string trove;
	
	/// <summary>
	/// Capitalized date words, set apart from the lower-case ngay so date labels and duration text
	/// can hold different values. The Spanish table puts them in lower case.
	/// </summary>
	public static string lichsuhonnhan;
	public static string Ngay;
	public static string Thang;
	public static string Nam;
	
	public static string Sansang ;
	public static string DangGhiAm;
	public static string DaGhiAm;
	
	public static string Chatvoice;
	public static string dangphat;
	
	public static string doNotSelectImage;
	public static string cap;
	public static string cmnd ;
	public static string NoiCap;
	
	public static string LayThongTinViTriBiLoi;
	public static string VuiLongBatDinhVi;
	public static string KhoangCachDenDich;
	public static string DeDTNamNgang ;
	public static string ThietBiKoHoTroLaBan;
	
	
	public static string KoDuDungLuongBoNho;
	public static string BanMuonSuDung;
	public static string BanNhanDuoc;
	
	/// <summary>
	/// Pet race labels. In the English table Win, TyLe, PhongDo, Suckhoe, TienCuoc and the other
	/// money labels end with ": ", so a value added after them keeps its spacing. Each table sets
	/// BanMuonRoiTruongDua at its own place in the listing.
	/// </summary>
	public static string KoCoVatPhamBatPet;
	public static string BanMuonChoThuAn;
	public static string BanKoCoThucAnChoPet;
	public static string TruongDuaPet;
	public static string ThoiGianDatCuoc;
	public static string TongTienCuoc;
	public static string BanMuonRoiTruongDua;
	public static string BanMuonHuyDatCuoc;
	public static string ChonPetMuonDatCuoc;
	public static string Win;
	public static string TyLe;
	public static string PhongDo;
	public static string Suckhoe;
	public static string DatCuoc;
	public static string TienCuoc;
	public static string KetQua;
	public static string TienThang;
	public static string TienThue;
	public static string TienNhanDuoc;
	public static string VanDuaTiepTheoSeDienRa;
	
	/// <summary>
	/// ChoiGameAnhHuongDenSK, ThoiGianChoiConLai and BanDaChoiDuThoiGianHomNay hold play-time
	/// messages. The minutes they mention are fixed text in each table and are not derived from
	/// timePlayMax or timePlay.
	/// </summary>
	public static string waitTime;
	public static string time;
	public static string opened;
	public static string send ;
	public static string ChoiGameAnhHuongDenSK;
	public static string ThoiGianChoiConLai ;
	public static string BanDaChoiDuThoiGianHomNay;
	public static string doYouWantOpenGift;
	public static string doYouWantOpenQuick ;
	
	/// <summary>
	/// Privacy setting labels. Each of the four tables assigns these six, with CaiDat set between
	/// TuyChinhRiengTu and the four blocking options.
	/// </summary>
	public static string TuyChinhRiengTu ;
	public static string CaiDat;
	public static string ChanTNnguoiLa;
	public static string ChanTNfam;
	public static string ChanKetBan;
	public static string ChanMoiVeNha ;
	
	/// <summary>
	/// Status and action labels for living items. ChoAn and ThuHoach end with ": " in the
	/// Vietnamese, English and Indonesian tables, so an amount can follow them.
	/// </summary>
	public static string DangDoi;
	public static string CoTheThuHoach;
	public static string ThoiGianSong ;
	public static string KhoeManh;
	public static string BiBenh;
	public static string DuocBoiBo;
	public static string DangPhatTrien;
	public static string ChoAn ;
	public static string ThuHoach ;
	public static string BanCoMuonMoTrangChu ;
	public static string BanCoMuonMoFanPage ;
	public static string QuaySoMayMan;
	public static string RuongDo;
	public static string KhoNongTrai;
	public static string BanPhaiDatLVFarm;
	
	public static string MayChuDangBaoTri;
	public static string trong ;
	public static string DaChetViQuaGia;
	
	public static string KoThanhCong;
	public static string NangCap;
	public static string KoDuNguyenLieu;
	public static string CoLoiXayRa;
	public static string Ghep;
	public static string ChuaChonDaNangCap;
	public static string ChuaChonItemNangCap;
	
	/// <summary>
	/// Tutorial control captions. Three of the tables write them in capitals; the Indonesian one
	/// writes TIEPTHEO and BOQUA in lower case.
	/// </summary>
	public static string TIEPTHEO;
	public static string BOQUA;
	public static string BAMDETHOAT;
	
	/// <summary>
	/// help1 to help30 form the first run of tutorial lines. Each of the four tables assigns all
	/// thirty, so the whole run switches language together. The numbering skips from help30 to
	/// help50.
	/// </summary>
	public static string help1 ;
	public static string help2;
	public static string help3;
	public static string help4 ;
	public static string help5;
	public static string help6 ;
	public static string help7 ;
	public static string help8 ;
	public static string help9 ;
	public static string help10;
	public static string help11 ;
	public static string help12 ;
	public static string help13 ;
	public static string help14 ;
	public static string help15 ;
	public static string help16 ;
	public static string help17 ;
	public static string help18 ;
	public static string help19 ;
	public static string help20 ;
	public static string help21 ;
	public static string help22 ;
	public static string help23 ;
	public static string help24 ;
	public static string help25 ;
	public static string help26 ;
	public static string help27 ;
	public static string help28 ;
	public static string help29;
	public static string help30 ;
	
	/// <summary>
	/// help100 to help130 form the third tutorial run. Each of the four tables assigns all
	/// thirty-one.
	/// </summary>
	public static string help100 ;
	public static string help101 ;
	public static string help102 ;
	public static string help103 ;
	public static string help104 ;
	public static string help105 ;
	public static string help106 ;
	public static string help107 ;
	public static string help108 ;
	public static string help109;
	public static string help110 ;
	public static string help111 ;
	public static string help112 ;
	public static string help113 ;
	public static string help114 ;
	public static string help115 ;
	public static string help116 ;
	public static string help117 ;
	public static string help118 ;
	public static string help119 ;
	public static string help120;
	public static string help121;
	public static string help122 ;
	public static string help123;
	public static string help124;
	public static string help125 ;
	public static string help126 ;
	public static string help127;
	public static string help128 ;
	public static string help129;
	public static string help130;
	
	/// <summary>
	/// Six area introduction lines. Each of the four tables assigns all six.
	/// </summary>
	public static string helpIntroShop;
	public static string helpIntroATM ;
	public static string helpIntroCafe ;
	public static string helpIntroChangeArea;
	public static string helpIntroArena ;
	public static string helpIntroHall ;
	
	/// <summary>
	/// help50 to help71 form the second tutorial run. Each of the four tables assigns every field
	/// in that range.
	/// </summary>
	public static string help50;
	public static string help51;
	public static string help52;
	public static string help53;
	public static string help54;
	public static string help55 ;
	public static string help56 ;
	public static string help57 ;
	public static string help58 ;
	public static string help59 ;
	public static string help60 ;
	public static string help61 ;
	public static string help62 ;
	public static string help63;
	public static string help64 ;
	public static string help65;
	public static string help66;
	public static string help67;
	public static string help68;
	public static string help69 ;
	public static string help70 ;
	public static string help71;
	public static string help72;
	public static string help73;
	public static string help74;
	public static string help75;
	
	/// <summary>
	/// Start-up setup for language and play time, with three exits. On the Indonesian server it
	/// forces index 2 and saves it. With no stored choice it loads English and opens the picker.
	/// With a stored choice it loads that table and then restores or resets the daily play-time
	/// record. Only the last exit sets isStartGame, so only after it does changeLange defer a new
	/// choice to a restart.
	/// </summary>
	public static void init()
	{
		// Cleared first so that each run of init starts from the before-start state. Only the
		// stored-choice branch sets it back to true.
		MyTT.isStartGame = false;
		// Runs before every branch, so by the time any picker opens below, langeStr already lists
		// Spanish at position 2 on the world server.
		if (Canvas.isSVWorld)
		{
			langeStr = new string[]
			{
				"Tiếng Việt",
				"English",
				"Spanish"
			};
		}
		// The Indonesian server ignores any stored record and forces index 2. Because this path
		// returns early, isStartGame stays false and the "A3DcheckHour" play-time record is
		// neither read nor reset. A later changeLange therefore applies its choice at once.
		if (Canvas.isSVIndo)
		{
			curLange = 2;
			Out.Log("### loadLange: " + curLange);
			// Loads the table before ResGame.loadImageGlobal, the same order as the other two
			// paths. With curLange already 2, a call to getPathLange during image loading on a
			// server without the world flag returns "_L2_".
			MyTT.switchLang();
			ResGame.loadImageGlobal();
			// Only calls SettingPopup.gI(), and its result is not used here; reloadLange instead
			// calls loadDataLange on it.
			SettingPopup.gI();
			Canvas.updateIP();
			// Writes 2 to storage, so the stored record matches the forced choice for any later
			// read of "A3Dlanguage".
			MyTT.saveLange(curLange);
			return;
		}
		// A null result means no choice has been saved. Any non-null array is treated as a saved
		// choice and its first four bytes are read with readInt.
		sbyte[] langData = RMS.loadRMS("A3Dlanguage");
		if (langData == null)
		{
			// English is loaded before the player picks. isStartGame stays false here, so a
			// changeLange call made while the picker is open loads the chosen table at once. This
			// path skips the play-time record and Canvas.updateIP.
			curLange = 1;
			MyTT.switchLang();
			ResGame.loadImageGlobal();
			SelectLangePopup.gI().show();
		}
		else
		{
			// Set before the table loads. From here on changeLange compares against the stored
			// record and only saves, leaving the loaded table in place until a restart or
			// reloadLange.
			MyTT.isStartGame = true;
			DataInputStream langReader = new DataInputStream(langData);
			curLange = langReader.readInt();
			// A stored value outside 0..2 falls back to English; for example a stored 5 becomes 1
			// and the English table loads. The corrected value is not written back, so storage
			// keeps 5 until the next saveLange.
			if (curLange > 2 || curLange < 0)
			{
				curLange = 1;
			}
			Out.Log("### loadLange: " + curLange);
			MyTT.switchLang();
			ResGame.loadImageGlobal();
			SettingPopup.gI();
			// The play-time record holds two values in a fixed order: one signed byte for the day
			// of the month, then one short for timePlay, as saveCheckHour writes them. The reads
			// below must keep that same order.
			sbyte[] hourData = RMS.loadRMS("A3DcheckHour");
			// Only the day of the month is stored and compared; month and year are not part of the
			// record.
			int day = DateTime.Now.Day;
			if (hourData != null)
			{
				DataInputStream hourReader = new DataInputStream(hourData);
				MyTT.dayPlay = hourReader.readByte();
				MyTT.timePlay = hourReader.readShort();
				// A different day starts a fresh count. Example: the record holds day 14 with
				// timePlay 37 and today is the 15th, so dayPlay becomes 15, timePlay becomes 0,
				// and saveCheckHour writes both back. When the days match, the restored count
				// stands and nothing is written.
				if (day != MyTT.dayPlay)
				{
					MyTT.dayPlay = day;
					MyTT.timePlay = 0;
					MyTT.saveCheckHour();
				}
			}
			else
			{
				// With no record yet, the count starts at 0 for today and is saved at once. That
				// save also raises timeSendSV.
				MyTT.dayPlay = day;
				MyTT.timePlay = 0;
				MyTT.saveCheckHour();
			}
			// Called last on this path, after the table and the play-time record are in place. Of
			// the three exits, only the no-record path skips this call.
			Canvas.updateIP();
		}
	}

	/// <summary>
	/// Writes the current day and play-time count to "A3DcheckHour". Once the daily limit is
	/// reached it also sends the count to the server: on the first qualifying save, and after that
	/// on every fifth save.
	/// </summary>
	public static void saveCheckHour()
	{
		Out.Log(string.Concat(new object[]
		{
			"saveCheckHour ",
			MyTT.timePlay,
			" day ",
			MyTT.dayPlay
		}));
		DataOutputStream dataOutputStream = new DataOutputStream();
		// The casts narrow the values to their stored widths. Any day from 1 to 31 fits a signed
		// byte, and a count above 32767 wraps when cast to short, so init later reads back the
		// wrapped value.
		dataOutputStream.writeByte((sbyte)MyTT.dayPlay);
		dataOutputStream.writeShort((short)MyTT.timePlay);
		RMS.saveRMS("A3DcheckHour", dataOutputStream.getData());
		// Raised on every save, whether or not the limit has been reached. Since it starts at 5
		// and only a report resets it, the counter is already past 4 when the limit is first
		// reached.
		MyTT.timeSendSV++;
		// Three conditions must all hold: reporting is on (timePlayMax above 0), the count has
		// reached the limit, and the counter is above 4. Example with timePlayMax 1440: a save
		// with timePlay 1440 and timeSendSV rising to 6 reports and resets the counter to 0. The
		// next four saves raise it to 1..4 and send nothing, and the fifth, at 5, reports again.
		if (MyTT.timePlayMax > 0 && MyTT.timePlay >= MyTT.timePlayMax && MyTT.timeSendSV > 4)
		{
			MyTT.timeSendSV = 0;
			// The counter is reset before the send. The count is passed as a short, so the server
			// gets the same possibly wrapped value that was just stored.
			GlobalService.gI().sendCheckTime(1, (short)MyTT.timePlay);
		}
	}
	
	/// <summary>
	/// Reads the stored choice again and reloads the matching table, for use after start. On the
	/// Indonesian and world servers it leaves storage and the loaded table alone and only marks the
	/// game as started.
	/// </summary>
	public static void reloadLange()
	{
		MyTT.isStartGame = false;
		// Only servers with neither flag reread storage. On the other two, the index set by init
		// or changeLange stays in use.
		if (!Canvas.isSVIndo && !Canvas.isSVWorld)
		{
			// With no stored choice this repeats init's first-run path: English is loaded, the
			// picker opens, and isStartGame stays false so a choice made there applies at once.
			sbyte[] langData = RMS.loadRMS("A3Dlanguage");
			if (langData == null)
			{
				curLange = 1;
				MyTT.switchLang();
				ResGame.loadImageGlobal();
				SelectLangePopup.gI().show();
			}
			else
			{
				// Set before the reload, so a changeLange call after this point saves without
				// switching tables.
				MyTT.isStartGame = true;
				DataInputStream langReader = new DataInputStream(langData);
				// The value read replaces curLange before switchLang and the image reload, in the
				// same order init uses.
				curLange = langReader.readInt();
				Out.Log("### REloadLange: " + curLange);
				MyTT.switchLang();
				ResGame.loadImageGlobal();
				// Unlike init, this path calls loadDataLange on the settings popup and does not
				// touch the play-time record.
				SettingPopup.gI().loadDataLange();
			}
		}
		else
		{
			// On these servers no table is reloaded here, so whatever table init or changeLange
			// last loaded stays in use.
			MyTT.isStartGame = true;
		}
	}

	/// <summary>
	/// Stores the language index as a single int under "A3Dlanguage", replacing any earlier record.
	/// It neither changes curLange nor loads a table. init, reloadLange and changeLange read the
	/// record back with readInt, so the record must stay one int in this format.
	/// </summary>
	public static void saveLange(int lange)
	{
		Out.Log("### saveLange: " + lange);
		DataOutputStream dataOutputStream = new DataOutputStream();
		// langeType is written as given, with no range check. init maps out-of-range values to 1
		// when it reads them back, and reloadLange uses them as read.
		dataOutputStream.writeInt(lange);
		RMS.saveRMS("A3Dlanguage", dataOutputStream.getData());
	}

	public static bool changeLange(int langeType)
	{
		Out.Log("### changeLange: " + langeType);
		// Choosing the language already chosen saves nothing and returns false. After start that
		// is the saved choice rather than the language in use. A true result means the new choice
		// was written to storage.
		int current = MyTT.curLange;
		// The record is read on every call, but its value is only used when isStartGame is set.
		sbyte[] saved = RMS.loadRMS("A3Dlanguage");
		// When isStartGame is false or nothing is stored, the comparison uses curLange. Example:
		// after start, with the record holding 0 and curLange 0, a call with 1 saves 1 and returns
		// true. A second call with 1 reads 1 from storage and returns false, while the Vietnamese
		// table is still loaded.
		if (MyTT.isStartGame && saved != null)
		{
			current = new DataInputStream(saved).readInt();
		}
		if (current == langeType)
		{
			return false;
		}
		// The restart prompt is set in the language being chosen, except on the world server,
		// where it is always English. Choosing 2 on another server gives the Indonesian sentence;
		// choosing 2 on the world server, where 2 means Spanish, gives the English one.
		if (Canvas.isSVWorld)
		{
			MyTT.KhoiDongLaiDeDoiNgonNgu = "Do you want restart to update the language?";
		}
		else if (langeType == 0)
		{
			MyTT.KhoiDongLaiDeDoiNgonNgu = "Bạn muốn khởi động lại game để cập nhật ngôn ngữ?";
		}
		else if (langeType == 2)
		{
			MyTT.KhoiDongLaiDeDoiNgonNgu = "Apakah anda ingin merestart untuk memperbarui bahasa?";
		}
		else
		{
			MyTT.KhoiDongLaiDeDoiNgonNgu = "Do you want restart to update the language?";
		}
		// Saved before any table switch, so storage already holds the new index whenever this
		// returns true.
		MyTT.saveLange(langeType);
		// Before start the new table loads right away, and since each table assigns
		// KhoiDongLaiDeDoiNgonNgu, the prompt set above is replaced by that table's own sentence.
		// After start the prompt set above stays, and the loaded table is unchanged until a
		// restart or reloadLange.
		if (!MyTT.isStartGame)
		{
			curLange = langeType;
			MyTT.switchLang();
		}
		return true;
	}
	
	/// <summary>
	/// Loads the table for curLange by calling exactly one table method. Index 2 picks Spanish on
	/// the world server and Indonesian elsewhere, while 0 and 1 pick the same tables on both. A
	/// value outside 0..2 matches no case, so no field changes and the previous table's text stays.
	/// </summary>
	private static void switchLang()
	{
		Out.Log("### switchLang: " + curLange);
		// Canvas.isSVWorld is read on each call, so the same curLange can load a different table
		// if the flag changes between calls.
		if (Canvas.isSVWorld)
		{
			switch (MyTT.curLange)
			{
			case 0:
				MyTT.loadLangeViet();
				break;
			case 1:
				MyTT.loadLangEng();
				break;
			case 2:
				MyTT.loadLangeSpan();
				break;
			}
		}
		else
		{
			switch (MyTT.curLange)
			{
			case 0:
				MyTT.loadLangeViet();
				break;
			case 1:
				MyTT.loadLangEng();
				break;
			case 2:
				MyTT.loadLangeIndo();
				break;
			}
		}
	}
	
	/// <summary>
	/// Vietnamese table, loaded for index 0 on every server. Each line is an independent
	/// assignment, and none reads another field, so the order of the lines has no effect on the
	/// result.
	/// </summary>
	public static void loadLangeViet()
	{
		Out.Log("### loadLangeViet!!");
		MyTT.matkhau = "Mật Khẩu";
		MyTT.chapnhan = "Chấp Nhận";
		MyTT.tenphong = "Tên Phòng";
		MyTT.theloai = "Thể Loại";
		MyTT.huybo = "Huỷ Bỏ";
		MyTT.tennhanvat = "Tên Nhân Vật";
		MyTT.sinhnhat = "Sinh Nhật";
		MyTT.gioitinh = "Giới Tính";
		MyTT.trangphuc = "Trang Phục";
		MyTT.taonhanvat = "Tạo Nhân Vật";
		// k4 holds "4K" in each of the four tables, and sfx holds "SFX" in each, so these labels
		// look the same whatever table is loaded.
		MyTT.k4 = "4K";
		MyTT.bongbong = "Bong Bóng";
		MyTT.chedo = "Chế độ";
		MyTT.nhaydon = "Nhảy đơn";
		MyTT.nhaycapdoi = "Nhảy đôi";
		MyTT.nhaynhom = "Nhảy nhóm";
		MyTT.de = "Dễ";
		MyTT.kho = "Khó";
		// ratkho holds the same value here as in the English table, while the Indonesian and
		// Spanish tables give their own words.
		MyTT.ratkho = "Crazy";
		MyTT.tatca = "Tất cả";
		MyTT.phongcho = "Phòng Chờ";
		MyTT.mua = "Mua";
		MyTT.kieu = "Kiểu";
		MyTT.nhac = "Nhạc";
		MyTT.dokho = "Độ Khó";
		MyTT.sanNhay = "Sàn nhảy";
		// capdo holds text close to chedo in this table; in the other three tables the two fields
		// hold the same word. They remain separate fields and can be changed one at a time.
		MyTT.capdo = "Chế Độ";
		MyTT.agree = "Đồng Ý";
		MyTT.refused = "Từ Chối";
		MyTT.hang = "Hạng";
		MyTT.diem = "Điểm";
		MyTT.danhgia = "Đánh Giá";
		MyTT.vang = "Vàng";
		// kinhnghiem holds the short label and kinhnghiem1 the longer per-unit wording, in the
		// same way that giatri and giatri_donvi are paired below.
		MyTT.kinhnghiem = "Exp";
		MyTT.kinhnghiem1 = "Kinh nghiệm / đơn vị";
		MyTT.cup = "Cúp";
		MyTT.chucnang = "Chức Năng";
		MyTT.sudung = "Sử Dụng";
		MyTT.thoigiantrong = "Thời gian thu hoạch";
		MyTT.chon = "Chọn";
		MyTT.chontatca = "Chọn Tất Cả";
		MyTT.taikhoan = "Tài Khoản";
		MyTT.dangnhap = "Đăng Nhập";
		MyTT.DANGNHAP = "ĐĂNG NHẬP";
		MyTT.nhaplaimatkhau = "Nhập Lại Mật Khẩu";
		MyTT.ngay3 = "3 Ngày";
		MyTT.thang1 = "1 Tháng";
		MyTT.tuan1 = "1 Tuần";
		MyTT.vinhvien = "Vĩnh Viễn";
		MyTT.banDaMuaVatPhamThanhCong = "Bạn đã mua vật phẩm thành công.";
		MyTT.baihat = "Bài Hát";
		MyTT.casi = "Ca Sĩ";
		MyTT.loai = "Loại";
		MyTT.ngaysudung = "Ngày Sử Dụng";
		MyTT.nhacnen = "Nhạc Nền";
		MyTT.nhacsan = "Nhạc Sàn Nhảy";
		MyTT.sfx = "SFX";
		MyTT.hieuungchung = "Hiệu Ứng Chung";
		MyTT.hieuungsannhay = "Hiệu Ứng Sàn Nhảy";
		MyTT.macdinh = "Mặc Định";
		MyTT.vudieusoidong = "Vũ Điệu Sôi Động";
		MyTT.dangtai = "Đang Tải";
		MyTT.chucnangdangduocxaydung = "Chức năng này đang được xây dựng.";
		MyTT.chatluongdohoa = "Chất lượng đồ hoạ";
		MyTT.dohoa = "Đồ Hoạ";
		MyTT.cao = "Cao";
		MyTT.ratcao = "Rất Cao";
		MyTT.trungbinh = "Trung Bình";
		MyTT.thap = "Thấp";
		MyTT.ratthap = "Rất Thấp";
		MyTT.hoinhom = "Hội Nhóm";
		MyTT.danhhieu = "Danh Hiệu";
		MyTT.gioithieubanthan = "Tự giới thiệu bản thân";
		MyTT.vuotquakytuchophep = "Thất bại!. Lời giới thiệu vượt quá ký tự cho phép";
		MyTT.ten = "Tên";
		MyTT.tanthu = "Tân Thủ";
		MyTT.banduoc = "Bán Được";
		MyTT.giaodich = "Giao Dịch";
		MyTT.huygiaodich = "Huỷ GD";
		MyTT.giatri = "Giá trị";
		MyTT.soluong = "Số Lượng";
		MyTT.thietlap = "Thiết Lập";
		MyTT.hieuungamthanh = "Hiệu Ứng Âm Thanh";
		MyTT.taikhoanchuaduocdangky = "TK chưa đăng ký";
		MyTT.chuaduocbaomat = "chưa được bảo mật";
		MyTT.tudong = "Tự Động";
		MyTT.dong = "Đóng";
		MyTT.doneSMS = "Tin nhắn được gửi thành công!";
		MyTT.failSMS = "Tin nhắn được gửi thất bại!";
		// bancomuonmua ends with a space and voigia begins with one, so text joined between them
		// keeps its spacing. conlai, lencapdo, cosucchua and detangcho in this table also carry
		// edge spaces or colons.
		MyTT.bancomuonmua = "Bạn có muốn mua ";
		MyTT.voigia = " với giá: ";
		MyTT.odat = "ô đất";
		MyTT.conlai = "Còn lại: ";
		MyTT.dathuhoachduoc = "Có thể thu hoạch";
		MyTT.danhsach = "Danh Sách";
		MyTT.soluongbankovuotquasoluonghientai = "Số lượng không được vượt quá giá trị hiện tại";
		MyTT.giaodichthanhcong = "Giao dịch thành công";
		MyTT.giaodichkothanhcong = "Giao dịch không thành công";
		MyTT.sotienthuduoc = "số tiền bán được";
		MyTT.muonketbanvoiban = " muốn kết bạn với bạn.";
		MyTT.dongyketbanvoiban = " đã đồng ý kết bạn với bạn.";
		MyTT.banbichuphongmoirangoai = "Bạn bị chủ phòng mời ra ngoài.";
		MyTT.koTheDatOViTriHienTai = "Không thể đặt ở vị trí hiện tại!";
		MyTT.koconnguoichoitrongphong = "Phòng không con người chơi, bạn được chuyển ra phòng chờ.";
		MyTT.bancomuonnangcap = "Bạn có muốn nâng cấp";
		MyTT.lencapdo = " lên cấp độ: ";
		MyTT.cosucchua = " có sức chứa: ";
		// Both casings of each currency pair are set here. luong and Luong hold the same text in
		// this table, while luongkhoa and LuongKhoa differ only in the case of the second word.
		MyTT.luong = "Gem";
		MyTT.luongkhoa = "Gem khóa";
		MyTT.xu = "xu";
		MyTT.Luong = "Gem";
		MyTT.LuongKhoa = "Gem Khóa";
		MyTT.Xu = "Xu";
		MyTT.free = "Free";
		MyTT.tinden = "Tin đến";
		MyTT.clan = "Clan";
		MyTT.otrong = "Ô Trống: ";
		MyTT.detangcho = " để tặng cho ";
		MyTT.lienketixdelio = "Nhân vật trên máy của bạn đã liên kết thành công với tài khoản của IxdeLio";
		MyTT.lienketfacebook = "Nhân vật trên máy của bạn đã liên kết thành công với tài khoản FaceBook";
		MyTT.dangnhaptaikhoanthanhcong = "Đăng nhập tài khoản IxdeLio thành công.";
		MyTT.dangnhaptkfbthanhcong = "Đăng nhập tài khoản FaceBook thành công.";
		MyTT.xoataikhoanimeilogintkteam1 = "Nhân vật bạn đang chơi hiện chưa được đăng ký xác nhận, nếu bạn chuyển sang tài khoản: ";
		MyTT.xoataikhoanimeilogintkteam2 = "bạn sẽ bị xóa nhân vật chơi hiện tại. Bạn có muốn chuyển?";
		MyTT.kothethuchienyeucaunay = "Lỗi! Tên đăng nhập trùng với tên đăng nhập đang sử dụng.";
		// Lower-case unit words for durations. The capitalized Ngay, Thang and Nam fields are set
		// later in this table with their own values.
		MyTT.gio = "giờ";
		MyTT.phut = "phút";
		MyTT.giay = "giây";
		MyTT.ngay = "ngày";
		MyTT.ngayhethan = "Ngày hết hạn";
		MyTT.vucong = "Vũ Công";
		MyTT.lamvuon = "Làm Vườn";
		MyTT.bancomuonxoa = "Bạn có muốn xóa";
		MyTT.rakhoidanhsach = "ra khỏi danh sách";
		MyTT.kocodotrongruong = "Kho đồ của bạn hiện không có vật phẩm nào!";
		MyTT.topserver = "Danh sách Top Server";
		MyTT.moivaophongnhay = " muốn mời bạn nhảy!";
		MyTT.boy = "Nam";
		MyTT.girl = "Nữ";
		MyTT.tuychinhphimbam = "Kéo phím bấm đến vị trí bạn muốn";
		MyTT.capdomokhoa = "Mở khóa: Nông trại level";
		MyTT.MuonMoiBanVeNha = " muốn mời bạn về nhà?";
		MyTT.DaVeNhaBan = " đã đã về nhà bạn, bạn có muốn về nhà không?";
		MyTT.KoTheVaoNhaCua = "Không thể tới nhà của ";
		MyTT.BanMuonThoatGame = "Bạn muốn thoát game?";
		MyTT.SaiMatKhauVuiLongDangNhapLai = "Sai mật khẩu, vui lòng đăng nhập lại!";
		MyTT.BanMuonTangQua = "Bạn có muốn tặng ";
		MyTT.cho = "cho";
		MyTT.tangquacho = "Tặng quà cho ";
		MyTT.thanhcong = "thành công";
		MyTT.tangchoban = "tặng cho bạn";
		MyTT.tangcho = "tặng cho ";
		MyTT.bankodutien = "Bạn không đủ tiền.";
		MyTT.thoihan = "Thời hạn";
		MyTT.giatri_donvi = "Giá trị / đơn vị";
		MyTT.dangketnoifb = "Đang gửi yêu cầu đến FaceBook";
		MyTT.sudungtaikhoan = "Sử dụng tài khoản";
		MyTT.dangsudungtk = "Bạn đang sử dụng tài khoản";
		MyTT.maphong = "Mã phòng";
		MyTT.KhoangCach = "Khoảng cách với bạn: ";
		MyTT.DiaChi = "Địa chỉ: ";
		MyTT.KoXacDinh = "Không xác định";
		MyTT.NapLuongTheCao = "Nạp lượng thẻ cào";
		MyTT.seri = "Số seri";
		MyTT.mathe = "Mã số thẻ";
		MyTT.BanMuonCapNhatduLieu = "Bạn có muốn tải dữ liệu còn thiếu để nhảy các bài hát mới bây giờ? Hãy sử dụng wifi để có tốc độ tốt nhất và tránh mất phí 3G.";
		MyTT.BanMuonKhoiKhoiDongLai = "Dữ liệu đã tải xong, đăng nhập lại để cập nhật dữ liệu mới?";
		MyTT.tongDungLuongDuLieu = " Tổng dung lượng cần tải là ";
		MyTT.bandamua = "Bạn đã mua ";
		MyTT.tongdiem = "Tổng Điểm";
		MyTT.diemtim = "Điểm Tim";
		MyTT.bancomuonmohopqua = "Bạn có muốn mở ";
		MyTT.voisoluong = "với số lượng";
		MyTT.mo = "Mở";
		MyTT.danhsachnv = "Danh Sách Nhiệm Vụ";
		MyTT.nhannv = "Nhận NV";
		MyTT.huynv = "Hủy NV";
		MyTT.nhanqua = "Nhận quà";
		MyTT.bancomuonhuynv = "Bạn có muốn hủy nhiệm vụ ";
		MyTT.chonbannhay = "Hãy chọn bạn nhãy!";
		MyTT.bandanhannv = "Bạn đã nhận nhiệm vụ";
		MyTT.BanMuonTaiBaiHat = "Bạn muốn tải bài hát ";
		MyTT.DungLuong = " dung lượng ";
		MyTT.DangTaiNhacXinChoTrongGiayLat = "Đang tải nhạc, xin chờ...!";
		MyTT.TaiDuLieu = "Tải dữ liệu";
		MyTT.KoThayPhanHoiTuMayChu = "Không nhận được phản hồi từ máy chủ. Bạn có muốn thử kết nối lại?";
		MyTT.DangLayThongTin = "Đang lấy thông tin. Xin chờ!";
		MyTT.BanMuonDungTaiDuLieu = "Bạn muốn dừng tải dữ liệu?";
		MyTT.stop = "Dừng tải";
		MyTT.DangKetNoiLai = "Đang kết nối lại! Nếu không đăng nhập được, vui lòng kiểm tra đường truyền mạng.";
		MyTT.yeucauthatbai = "Gửi yêu cầu đến máy chủ thất bại!";
		MyTT.DaGuiyeuCauKetBan = "Đã gửi yêu cầu kết bạn!";
		MyTT.DaGuiXinDenThamNha = "Đã gửi xin đến thăm nhà!";
		MyTT.DaGuiMoiDenThamNha = "Đã gửi lời mời đến thăm nhà!";
		MyTT.BanMuonBan = "Bạn muốn bán ";
		MyTT.BanMuonXemLaiHuongDanNhay = "Bạn muốn xem lại hướng dẫn nhảy?";
		MyTT.BanMuonBoQuaHuongDanNhay = "Bạn muốn bỏ qua hướng dẫn nhảy?";
		MyTT.ketbanvachat = "Đã gửi yêu cầu kết bạn, bạn có muốn chat với";
		MyTT.TimBan = "Tìm bạn";
		MyTT.hinhthucdangnhapixdelio = "Bạn đã chuyển sang đăng nhập bằng tài khoản Ixdelio.";
		MyTT.hinhthucdangnhapfacebook = "Bạn đã chuyển sang đăng nhập bằng tài khoản Facebook.";
		MyTT.BanMuonDungHoatDongHienTai = "Tiền vé sẽ không được hoàn trả. Bạn muốn ngừng hoạt động hiện tại?";
		MyTT.KhongConChoTrong = "Không còn chổ trống";
		MyTT.chung = "Chung";
		MyTT.chat = "Chat";
		MyTT.guibuzzdenban = "gửi Buzz đến bạn.";
		MyTT.DiChuyenDenPhongMuonSOnHoacLatGach = "Bạn hãy di chuyển thùng sơn tới phòng muốn thay đổi tường, sàn!";
		MyTT.yes = "Có";
		MyTT.no = "Không";
		MyTT.cancel = "Hủy";
		MyTT.selectt = "Chọn";
		MyTT.invite = "Mời";
		MyTT.phong = "Phòng";
		MyTT.OK = "OK";
		MyTT.pleaseWait = "Xin chờ";
		MyTT.login = "Đăng nhập";
		MyTT.register = "Đăng ký";
		MyTT.buy = "Mua";
		MyTT.chuaNhapDuThongTin = "Chưa nhập đủ thông tin.";
		MyTT.chuacapnhathinhanh = "Hình ảnh này chưa được cập nhật!";
		MyTT.reporthinhanhxau = "Bạn có muốn gửi thông báo hình ảnh không hợp lệ?";
		// When this table is loaded through switchLang, this value replaces whatever restart
		// prompt changeLange set just before.
		MyTT.KhoiDongLaiDeDoiNgonNgu = "Bạn muốn khởi động lại game để cập nhật ngôn ngữ?";
		MyTT.Bat = "Bật";
		MyTT.Tat = "Tắt";
		MyTT.KiemTraMuaHangTrongStore = "Đang kiểm tra giao dịch. Xin chờ...!";
		MyTT.MuaHangThanhCong = "Mua hàng thành công, vui lòng chờ trong giây lát hệ thống sẽ cộng gói hàng vào tài khoản của bạn!";
		MyTT.MuaHangThatBai = "Có lỗi xảy ra, vui lòng thử  mua lại hoặc liên hệ admin để kiểm tra giao dịch!";
		MyTT.BamVaoQuangCaoDeNhanKimCuong = "Bạn hãy bấm vào quảng cáo trên màn hình để nhận kim cương miễn phí!";
		MyTT.BanMuonHuyNhiemVu = "Bạn muốn huỷ nhiệm vụ?";
		MyTT.MatKetNoi = "Mất kết nối! Bấm OK để thử kết nối lại.";
		MyTT.nhapkodung = "Thông tin không hợp lệ!";
		MyTT.thongtin = "Thông tin";
		MyTT.nangcapthanhcong = "Nâng cấp thành công!";
		MyTT.gioihankytu160 = "(Tối đa 160 ký tự)";
		MyTT.SoanTinNhan = "Vui lòng soạn tin: ";
		MyTT.GuiDen = " gửi đến ";
		MyTT.EmailSDT = "Số di động hoặc email (tuỳ chọn)";
		MyTT.TaiKhoanSeKoDcBaoMat = "Chú ý: Tài khoản sẽ không được bảo mật nếu không có thông tin số di động hoặc email!";
		MyTT.BanMuonDangKyTk = "Bạn muốn đăng ký tài khoản: ";
		MyTT.BanMuonXoaFileLuuNay = "Bạn muốn xoá file lưu này?";
		MyTT.DaLuuVanNhay = "Đã lưu.";
		MyTT.ChoiMoi = "Chơi mới";
		MyTT.ChoiNhanh = "Chơi nhanh";
		MyTT.BanMuonTaoNhanVatMoi = "Bạn muốn tạo nhân vật mới? (Lưu ý: nhân vật hiện tại sẽ bị xoá nếu chưa được liên kết với tài khoản IxdeLio hoặc Facebook!)";
		MyTT.createClan = "Tạo FAM";
		MyTT.joinClan = "Gia nhập FAM";
		MyTT.listClan = "D.sách FAM";
		MyTT.clanName = "Tên FAM";
		MyTT.chuClan = "Chủ FAM";
		MyTT.thanhvien = "Thành viên";
		MyTT.thongbaoclan = "Thông báo FAM";
		MyTT.lvClan = "Cấp độ";
		MyTT.myClan = "FAM của tôi";
		MyTT.rankClan = "Xếp hạng FAM";
		MyTT.searchClan = "Tìm FAM";
		MyTT.gem = "gem";
		MyTT.Gem = "Gem";
		MyTT.nhiemvu = "Nhiệm vụ";
		MyTT.cuahang = "Cửa hàng";
		MyTT.quanly = "Quản lý";
		MyTT.phoClan = "Phó FAM";
		MyTT.donggop = "Đóng góp";
		MyTT.chuataoclan = "Bạn chưa tham gia FAM nào";
		MyTT.chuacodulieu = "Chưa có dữ liệu";
		MyTT.roiclan = "Rời FAM";
		MyTT.bancomuonroiclan = "Bạn có muốn rời FAM";
		MyTT.bancomuonhuyclan = "Bạn có muốn hủy FAM";
		MyTT.admin = "Admin";
		MyTT.fam = "FAM";
		MyTT.thamnhaban = "Thăm nhà bạn";
		MyTT.nhamau = "Nhà mẫu";
		MyTT.huyclan = "Hủy FAM";
		MyTT.kotimthay = "Không tìm thấy";
		MyTT.BanMuonXemQuangCao = "Bạn có muốn xem video?";
		MyTT.XinChoGiayLatDeTaiQC = "Video đang tải, vui lòng chờ trong giây lát!";
		MyTT.HienTaiKoCoQC = "Hiện tại không có video, vui lòng thử lại vào lúc khác!";
		MyTT.tong = "Tổng";
		MyTT.trove = "Trở về";
		MyTT.lichsuhonnhan = "Lịch sử hôn nhân";
		MyTT.Ngay = "Ngày";
		MyTT.Thang = "Tháng";
		MyTT.Nam = "Năm";
		MyTT.Sansang = "Sẵn sàng!";
		MyTT.DangGhiAm = "Đang ghi âm...";
		MyTT.DaGhiAm = "Đã ghi âm!";
		MyTT.Chatvoice = "Tin nhắn thoại!";
		MyTT.dangphat = "Đang phát...";
		MyTT.doNotSelectImage = "Bạn chưa chọn hình!";
		// cap begins with a space in each of the four tables, so it reads as a word added after
		// other text.
		MyTT.cap = " cấp";
		MyTT.cmnd = "Số CMND";
		MyTT.NoiCap = "Nơi cấp";
		MyTT.LayThongTinViTriBiLoi = "Lấy thông tin vị trí bị lỗi!";
		MyTT.VuiLongBatDinhVi = "Bạn hãy bật định vị để xác định vị trí!";
		MyTT.KhoangCachDenDich = "Khoảng cách đến đích: ";
		MyTT.DeDTNamNgang = "Đặt điện thoại nằm ngang để định hướng chính xác hơn!";
		MyTT.ThietBiKoHoTroLaBan = "Thiết bị của bạn không hổ trợ la bàn!";
		MyTT.KoDuDungLuongBoNho = "Không đủ bộ nhớ để tải dữ liệu! vui lòng xoá bớt dữ liệu của thiết bị và chạy lại game. Dung lượng trống cần thiết để tải dữ liệu là ";
		MyTT.BanMuonSuDung = "Bạn muốn sử dụng ";
		MyTT.BanNhanDuoc = "Bạn nhận được ";
		MyTT.KoCoVatPhamBatPet = "Bạn không có vật phẩm bắt pet, hãy vào cửa hàng pet để mua nhé!";
		MyTT.BanMuonChoThuAn = "Bạn muốn cho pet đang mang theo ăn ";
		MyTT.BanKoCoThucAnChoPet = "Bạn không có thức ăn cho pet, hãy tới cửa hàng pet để mua và cho pet ăn nhé!";
		// TruongDuaPet is written in capitals, and most of the pet race labels that follow end
		// with ": ".
		MyTT.TruongDuaPet = "TRƯỜNG ĐUA PET";
		MyTT.ThoiGianDatCuoc = "Thời gian dự đoán còn lại: ";
		MyTT.TongTienCuoc = "Tổng số tiền đã dự đoán: ";
		MyTT.BanMuonRoiTruongDua = "Dự đoán hiện tại sẽ không được tính khi vòng đua chưa bắt đầu. Bạn muốn rời trường đua? ";
		MyTT.BanMuonHuyDatCuoc = "Bạn muốn huỷ toàn bộ và dự đoán lại?";
		MyTT.ChonPetMuonDatCuoc = "Bạn chưa chọn pet muốn dự đoán!";
		MyTT.Win = "Thắng: ";
		MyTT.TyLe = "Tỷ lệ: ";
		MyTT.PhongDo = "Phong độ: ";
		MyTT.Suckhoe = "Sức khoẻ: ";
		MyTT.DatCuoc = "Dự đoán";
		MyTT.TienCuoc = "Tiền dự đoán: ";
		MyTT.KetQua = "Pet chiến thắng";
		MyTT.TienThang = "Tiền thắng: ";
		MyTT.TienThue = "Tiền thuế: ";
		MyTT.TienNhanDuoc = "Tiền nhận được: ";
		MyTT.VanDuaTiepTheoSeDienRa = "Ván đua tiếp theo sẽ diễn ra trong ";
		// The minutes in this warning are fixed text. ThoiGianChoiConLai ends with ": " in this
		// table, so a time value can follow it directly.
		MyTT.ChoiGameAnhHuongDenSK = "Chơi quá 180 phút một ngày sẽ hại sức khỏe!";
		MyTT.ThoiGianChoiConLai = "Thời gian chơi còn lại: ";
		MyTT.BanDaChoiDuThoiGianHomNay = "Bạn đã chơi đủ thời gian hôm nay, hãy nghĩ ngơi và chơi tiếp vào ngày mai nhé!";
		MyTT.waitTime = "Thời gian chờ";
		MyTT.time = "Thời gian";
		MyTT.opened = "Đã mở";
		MyTT.send = "Gửi";
		MyTT.doYouWantOpenGift = "Bạn có muốn mở hộp quà không?";
		MyTT.doYouWantOpenQuick = "Bạn có muốn mở hộp nhanh không?";
		MyTT.TuyChinhRiengTu = "Tuỳ chỉnh riêng tư";
		MyTT.CaiDat = "Cài đặt";
		MyTT.ChanTNnguoiLa = "Chặn tin nhắn từ người lạ";
		MyTT.ChanTNfam = "Chặn tin nhắn từ FAM";
		MyTT.ChanKetBan = "Chặn mời kết bạn";
		MyTT.ChanMoiVeNha = "Chặn mời về nhà";
		MyTT.DangDoi = "Đang đói!";
		MyTT.CoTheThuHoach = "Có thể thu hoạch!";
		MyTT.ThoiGianSong = "Thời gian sống";
		MyTT.KhoeManh = "Khoẻ mạnh.";
		MyTT.BiBenh = "Đang bệnh.";
		MyTT.DuocBoiBo = "Được bồi bổ.";
		MyTT.DangPhatTrien = "Đang phát triển.";
		MyTT.ChoAn = "Cho ăn: ";
		MyTT.ThuHoach = "Thu hoạch: ";
		MyTT.BanCoMuonMoTrangChu = "Bạn có muốn mở trang chủ để xem thông tin?";
		MyTT.BanCoMuonMoFanPage = "Bạn có muốn mở fanpage để xem thông tin?";
		MyTT.QuaySoMayMan = "Vòng quay may mắn";
		MyTT.RuongDo = "Rương đồ";
		MyTT.KhoNongTrai = "Nhà kho";
		MyTT.BanPhaiDatLVFarm = "Để mở khoá tính năng này cần nông trại level ";
		MyTT.MayChuDangBaoTri = "Máy chủ đang bảo trì, chúng tôi xin lỗi vì sự bất tiện này.";
		MyTT.trong = " trong ";
		MyTT.DaChetViQuaGia = " đã chết vì quá già.";
		MyTT.KoThanhCong = "Không thành công!";
		MyTT.NangCap = "Nâng cấp";
		MyTT.KoDuNguyenLieu = "Không đủ nguyên liệu!";
		MyTT.CoLoiXayRa = "Có lỗi xảy ra! Vui lòng thử lại.";
		MyTT.Ghep = "Ghép";
		MyTT.ChuaChonDaNangCap = "Bạn chưa chọn đá nâng cấp!";
		MyTT.ChuaChonItemNangCap = "Bạn chưa chọn item nâng cấp!";
		// The tutorial captions are in capitals in this table, like the English and Spanish ones.
		MyTT.TIEPTHEO = "TIẾP THEO!";
		MyTT.BOQUA = "BỎ QUA";
		MyTT.BAMDETHOAT = "BẤM MÀN HÌNH ĐỂ THOÁT!";
		// First tutorial run, help1 to help30. The numbering continues at help50 and help100
		// below, and no fields lie between help30 and help50.
		MyTT.help1 = "Chào mừng bạn đến với Avatar Musik!";
		MyTT.help2 = "Bây giờ mình sẽ hướng dẫn bạn cách nhảy Bong bóng và 4K cơ bản!";
		MyTT.help3 = "Đây là phím mũi tên, dùng để điều khiển nhân vật khi nhảy!";
		MyTT.help4 = "Đây là dãy phím nhảy, bạn cần hoàn thành dãy phím từ trái sang phải để hoàn thành điệu nhảy.";
		MyTT.help5 = "Bạn hãy bấm phím mũi tên tương ứng với dãy phím nhảy.";
		MyTT.help6 = "Đây là thanh nhịp điệu, bạn cần hoàn thành dãy phím trước khi viên bi di chuyển vào vùng sáng.";
		MyTT.help7 = "Đây là phím OK. Ấn phím này khi viên bi nằm trong vùng sáng để nhảy.";
		MyTT.help8 = "Yeahh!";
		MyTT.help9 = "Tuyệt vời! Bạn đã hoàn thành một điệu nhảy!";
		MyTT.help10 = "Tiếp theo trong dãy phím sẽ có phím Đỏ, đây là loại phím ngược.";
		MyTT.help11 = "Khi gặp phím Đỏ, bạn cần bấm mũi tên ngược lại so với hình.";
		MyTT.help12 = "Bạn hãy thử hoàn thành chuỗi phím này nhé.";
		MyTT.help13 = "Bạn hãy bấm phím mũi tên tương ứng để hoàn thành chuỗi phím.";
		MyTT.help14 = "Hãy chờ viên bi trên thanh nhịp điệu chạy đến vùng sáng.";
		MyTT.help15 = "Bấm phím OK để bắt đầu điệu nhảy nào bạn ơi!";
		MyTT.help16 = "Rất tốt, nhớ bấm phím mũi tên ngược lại khi gặp phím Đỏ nhé bạn!";
		MyTT.help17 = "Đây là nút di chuyển, bạn hãy bấm để di chuyển và sắp xếp các phím mũi tên cho thuận tay.";
		MyTT.help18 = "Kéo để di chuyển các phím mũi tên và OK đến vị trí thích hợp hoặc phóng to thu nhỏ.";
		MyTT.help19 = "Khi đã thuận tiện, bạn bấm vào nút di chuyển lần nữa để lưu lại vị trí cho những lần nhảy sau.";
		MyTT.help20 = "Chúc mừng bạn đã hoàn thành phần hướng dẫn nhảy cơ bản";
		MyTT.help21 = "Hãy thử trải nghiệm và khám phá các tính năng khác của Avatar Musik nhé!";
		MyTT.help22 = "Bây giờ hãy thử hoàn thành lại toàn bộ chuỗi phím này nhé!";
		MyTT.help23 = "Hãy canh viên bi trên thanh nhịp điệu chạy đến vùng sáng rồi nhấn nút OK.";
		MyTT.help24 = "Tuyệt vời, chúng ta cùng đến bước tiếp theo nhé!";
		MyTT.help25 = "Yeahh!";
		MyTT.help26 = "Yeahh!";
		MyTT.help27 = "WOW! bạn nhảy rất tốt!";
		MyTT.help28 = "Bạn hãy thử hoàn thành 3 chuỗi phím liên tiếp nhé.";
		MyTT.help29 = "Chúc bạn chơi game vui vẻ!";
		MyTT.help30 = "Yeah! cuối cùng cũng vào tới sàn nhảy rồi, đây là phần hấp dẫn nhất của Avatar Musik đó!";

		// Second tutorial run, help50 to help71. In this table the run ends with the four empty
		// fields described below.
		MyTT.help50 = "Kiểu nhảy bong bóng gồm có 4 loại bong bóng: Chạm, Trượt, Giữ và bong bóng Nhịp điệu.";
		MyTT.help51 = "Đầu tiên mình sẽ giới thiệu loại Chạm trước nhé, đây là bong bóng Chạm";
		MyTT.help52 = "Bạn chờ vòng tròn bên ngoài co lại bằng vòng tròn sáng của bong bóng rồi bấm lên bong bóng là xong.";
		MyTT.help53 = "Vòng bên ngoài co càng gần thì điểm càng cao, bạn hãy canh và bấm thử xem nhé!";
		MyTT.help54 = "Hãy canh vòng tròn chạy vào đến vòng sáng rồi bấm nhé bạn.";
		MyTT.help55 = "Tiếp theo là loại bong bóng Trượt, Loại này sẽ có thêm mũi tên chỉ hướng trượt";
		MyTT.help56 = "Bạn cũng chờ vòng tròn co vào bằng vòng sáng rồi trượt từ tâm bong bóng ra theo hướng mũi tên nhé";
		MyTT.help57 = "Nhớ trượt nhanh tay và kéo ra ngoài 1 khoảng bằng vòng tròn co lúc lớn nhất, bạn hãy thử xem";
		MyTT.help58 = "Đây là bong bóng Giữ, bạn cũng chờ vòng tròn chạy vào vòng sáng rồi bấm giữ, nhớ không thả ra liền nhé.";
		MyTT.help59 = "khi đang giữ sẽ có 1 vòng tròn mờ to dần ra đến khi bằng vòng tròn lớn bên ngoài thì bạn có thể thả tay ra";
		MyTT.help60 = "Nhớ bấm đúng thời điểm và đừng thả tay sớm quá nhé, bạn hãy thử xem!";
		MyTT.help61 = "Cuối cùng là bong bóng Nhịp điệu, là loại quan trọng nhất dùng để tính điểm các bong bóng trước đó, bấm hụt thì sẽ không có điểm";
		MyTT.help62 = "Bấm càng đúng thời điểm càng được nhiều điểm, bạn hãy chú ý kỹ bong bóng này nhé!";
		MyTT.help63 = "Cách bấm cũng như loại Chạm, chờ vòng tròn co vào tới vòng sáng thì bấm, bạn hãy thử xem.";
		MyTT.help64 = "Bây giờ bạn hãy thử hoàn thành chuỗi bong bóng sau ở mức PERFECT nhé!";
		MyTT.help65 = "Hãy canh đúng thời điểm để lấy PERFECT tất cả các bong bóng nha bạn. Cố lên nào!";
		MyTT.help66 = "Tuyệt vời, vậy là bạn đã biết nhảy kiểu bong bóng rồi đó, rất dễ phải không nào!";
		MyTT.help67 = "Đây là điểm combo, khi bạn PERFECT liên tiếp, điểm này sẽ tăng lên.";
		MyTT.help68 = "Nhưng nếu bạn không đạt PERFECT dù chỉ 1 bong bóng thì điểm combo sẽ trở về 0.";
		MyTT.help69 = "Combo càng cao thì điểm nhận được càng tăng, số sao thể hiện mức tăng của điểm.";
		MyTT.help70 = "Hãy cố gắng giử PERFECT liên tiếp để tăng combo và điểm nhận được.";
		MyTT.help71 = "Bây giờ chúng ta chuyển sang kiểu nhảy 4K nhé!";
		// These four are set to empty strings here and in the Spanish and Indonesian tables. The
		// English table does not assign them.
		MyTT.help72 = string.Empty;
		MyTT.help73 = string.Empty;
		MyTT.help74 = string.Empty;
		MyTT.help75 = string.Empty;
		
		// Third tutorial run, help100 to help130, followed by the six helpIntro lines that close
		// this table.
		MyTT.help100 = "Đây là nhà của bạn, khi mới đăng nhập vào game, nhân vật của bạn sẽ xuất hiện ở đây!"; 
		MyTT.help101 = "Mình sẽ hướng dẫn bạn các chức năng cơ bản trong game nhé!";
		MyTT.help102 = "Đầu tiên là cách di chuyển và qua các khu vực khác trong game.";
		MyTT.help103 = "để di chuyển nhân vật, bạn chỉ cần bấm 1 lần vào vị trí muốn di chuyển"; 
		MyTT.help104 = "Nếu vị trí có thể đi được, 1 mũi tên màu xanh sẽ xuất hiện và nhân vật của bạn sẽ đi đến vị trí đó";
		MyTT.help105 = "Bạn hãy thử bấm vào vị trí bất kỳ để di chuyển nhân vật của mình nhé!";   
		MyTT.help106 = "Rất tốt, bạn có thể bấm giữ và kéo trên màn hình để xem xung quanh nhân vật của mình."; 
		MyTT.help107 = "Để xoay camera bạn dùng hai ngón tay kéo ngược chiều nhau theo hướng lên xuống.";
		MyTT.help108 = "Để thay đổi độ cao camera, chỉ cần kéo hai ngón tay lên xuống cùng chiều";
		MyTT.help109 = "Còn muốn zoom gần xa thì chỉ cần dùng 2 ngón tay kéo ngược chiều nhau theo hướng trái phải nhé!";
		MyTT.help110 = "Tiếp theo là cách để di chuyển từ khu vực này sang khu vực khác.";
		MyTT.help111 = "Khi gặp các mũi tên màu vàng chuyển động lên xuống thì đó là những chổ để di chuyển sang khu vực khác";
		MyTT.help112 = "Bạn hãy bấm vào mũi tên vàng gần cửa để di chuyển ra phía ngoài sân nha!";
		MyTT.help113 = "Đây là sân vườn, bạn có thể mua đồ trang trí, trồng cây và hoa ở đây."; 
		MyTT.help114 = "Bây giờ hãy đi tới phía trước rồi rẽ phải, bạn sẽ thấy 1 trạm xe bus.";
		MyTT.help115 = "Hãy đi theo hướng mũi tên màu vàng dưới chân tới trạm xe bus để ra thành phố nhé!"; 
		MyTT.help116 = "Đây là bản đồ thành phố, bạn có thể đi đến các khu khác nhau từ đây.";
		MyTT.help117 = "Còn đây là khu ngoại ô, khi muốn về nhà bạn chọn vào khu này nhé."; 
		MyTT.help118 = "Đây là công viên, khi rãnh rỗi bạn có thể ra đây vui chơi với bạn bè và tham gia các hoạt động giải trí khác."; 
		MyTT.help119 = "Chổ này là phi trường để ra resort và bãi biển, hãy rũ bạn bè đi tắm biển và tham gia nhảy đôi ở đây nhé!";
		MyTT.help120 = "Tiếp theo là khu mua sắm, nơi bạn có thể tìm thấy rất nhiều phụ kiện để làm đẹp cho mình";
		MyTT.help121 = "Đây là khu giải trí, nơi bạn có thể gặp mặt bạn bè, chơi các trò chơi thú vị và tham gia các phòng nhảy";
		MyTT.help122 = "Và còn rất nhiều khu đang được xây dựng để bạn tha hồ khám phá thế giới Avatar Musik, thật tuyệt phải không nào!";
		MyTT.help123 = "Bây giờ bạn hãy bấm vào khu giải trí, mình sẽ hướng dẫn nhãy cơ bản cho bạn nhé!";
		MyTT.help124 = "Đây là khu giải trí, bạn có thể tham gia các trò chơi, mua sắm quần áo, uống cà phê hay nhảy với bạn bè ở đây";
		MyTT.help125 = "Bây giờ bạn hãy đi về phía bên trái đến trước cửa DANCE CLUB và vào trong để tập nhảy nhé!";
		MyTT.help126 = "Đây là tiền sảnh, nơi bạn chọn phòng, tìm phòng bạn bè hoặc đặt phòng để nhảy";
		MyTT.help127 = "Bạn hãy bấm vào nút đặt phòng, điền tên, chọn phòng chờ để đặt 1 phòng nhảy nhé!";
		MyTT.help128 = "Đây là phòng chờ, bạn có thể chọn bài hát, sàn nhãy, kiểu nhảy, độ khó trước khi vào nhảy.";
		MyTT.help129 = "Bây giờ hãy bấm nút bắt đầu để vào tập nhảy nhé";
		MyTT.help130 = "Khi từ thành phố về nhà, nếu bảng tên trước cổng không phải là mình, bạn hãy đi sang bên trái sẽ có mũi tên để về nhà nhé";
		MyTT.helpIntroShop = "Đó là shop quần áo, nơi bạn có thể sắm những bộ đồ mới tuyệt đẹp cho mình!"; 
		MyTT.helpIntroATM = "Đây là cây ATM, nơi bạn có thể nạp căng ví để tha hồ shopping.";
		MyTT.helpIntroCafe = "Chổ này là quán Cafe, hãy rũ bạn bè đến đây uống cafe và tám chuyện nhé!";
		MyTT.helpIntroChangeArea = "Đây là bảng đổi khu nhỏ, bạn có thể đổi sang khu khác để gặp bạn bè, khu màu đỏ thì không vào được nhé";
		MyTT.helpIntroArena = "Chổ đó là khu vực đấu trường, nơi diễn ra những cuộc thi nhảy cực kỳ hấp dẫn!";
		MyTT.helpIntroHall = "Chổ này là khu giao lưu với các đại sứ, bạn có thể vào đây khi rãnh rỗi để trò chuyện với các đại sứ xinh đẹp nhé!";
	}
	
	/// <summary>
	/// English table, loaded for index 1 on every server. It is also the table init loads on first
	/// run and for a stored value outside 0..2. Its sections are listed in a different order from
	/// the Vietnamese table, which has no effect since each line is an independent assignment.
	/// </summary>
	public static void loadLangEng()
	{
		Out.Log("### loadLangEng!!");
		MyTT.matkhau = "Password";
		MyTT.chapnhan = "Accept";
		MyTT.tenphong = "Name";
		MyTT.theloai = "Type";
		MyTT.huybo = "Cancel";
		MyTT.tennhanvat = "Character Name";
		MyTT.sinhnhat = "Birthday";
		MyTT.gioitinh = "Gender";
		MyTT.trangphuc = "Costume";
		MyTT.taonhanvat = "Create Character";
		// k4 and sfx hold the same values as in the other three tables.
		MyTT.k4 = "4K";
		MyTT.bongbong = "Bubble";
		MyTT.chedo = "Mode";
		MyTT.nhaydon = "Single";
		MyTT.nhaycapdoi = "Couple";
		MyTT.nhaynhom = "Group";
		MyTT.de = "Easy";
		MyTT.kho = "Hard";
		MyTT.ratkho = "Crazy";
		MyTT.tatca = "All";
		MyTT.phongcho = "Waiting Room";
		MyTT.mua = "Buy";
		MyTT.kieu = "Type";
		MyTT.nhac = "Music";
		MyTT.dokho = "Level";
		MyTT.sanNhay = "Dance Stage";
		MyTT.capdo = "Mode";
		MyTT.agree = "Agree";
		MyTT.refused = "Refuse";
		MyTT.hang = "Grade";
		MyTT.diem = "Point";
		MyTT.danhgia = "Assessment";
		MyTT.vang = "Gold";
		MyTT.kinhnghiem = "Exp";
		MyTT.kinhnghiem1 = "Experience";
		MyTT.cup = "Trophy";
		MyTT.chucnang = "Function";
		MyTT.sudung = "Use";
		MyTT.thoigiantrong = "Growing Time";
		MyTT.chon = "Select";
		MyTT.chontatca = "Select All";
		MyTT.taikhoan = "Account";
		MyTT.dangnhap = "Login";
		// dangnhap and DANGNHAP hold the same text here, while the Vietnamese table puts DANGNHAP
		// in capitals. A caller using DANGNHAP gets whatever casing the loaded table gives it.
		MyTT.DANGNHAP = "Login";
		MyTT.nhaplaimatkhau = "Reconfirm Password";
		MyTT.ngay3 = "3 days";
		MyTT.thang1 = "1 month";
		MyTT.tuan1 = "1 week";
		MyTT.vinhvien = "Permanent";
		MyTT.banDaMuaVatPhamThanhCong = "Purchase successful.";
		MyTT.baihat = "Song";
		MyTT.casi = "Singer";
		MyTT.loai = "Type";
		MyTT.ngaysudung = "Expiration day";
		MyTT.nhacnen = "Background music";
		MyTT.nhacsan = "Dance music";
		MyTT.sfx = "SFX";
		MyTT.hieuungchung = "General Effect";
		MyTT.hieuungsannhay = "Dance Effect";
		MyTT.macdinh = "Default";
		MyTT.vudieusoidong = "Excited Dance";
		MyTT.dangtai = "Loading...";
		MyTT.chucnangdangduocxaydung = "This function under construction";
		MyTT.chatluongdohoa = "Graphic Quality";
		MyTT.dohoa = "Graphic";
		MyTT.cao = "High";
		MyTT.ratcao = "Very High";
		MyTT.trungbinh = "Medium";
		MyTT.thap = "Low";
		MyTT.ratthap = "Very Low";
		MyTT.hoinhom = "Clan";
		MyTT.danhhieu = "Title";
		MyTT.gioithieubanthan = "Introduce Yourself";
		MyTT.vuotquakytuchophep = "Error!. Introduction is too long.";
		MyTT.ten = "Name";
		MyTT.tanthu = "Newbie";
		MyTT.banduoc = "Equal";
		MyTT.giaodich = "Transaction";
		MyTT.huygiaodich = "Cancel";
		MyTT.giatri = "Value";
		MyTT.soluong = "Quantity";
		MyTT.thietlap = "Setting";
		MyTT.hieuungamthanh = "Sound Effect";
		MyTT.taikhoanchuaduocdangky = "Account not registered.";
		MyTT.chuaduocbaomat = "unsecured";
		MyTT.tudong = "Auto";
		MyTT.dong = "Close";
		MyTT.doneSMS = "Message sent!";
		MyTT.failSMS = "Message failed!";
		// bancomuonmua ends with a space and voigia begins with one, so an item name joined
		// between them keeps its spacing.
		MyTT.bancomuonmua = "Do you want to buy ";
		MyTT.voigia = " price: ";
		MyTT.odat = "slot";
		MyTT.conlai = "Left: ";
		MyTT.dathuhoachduoc = "Ready to harvest";
		MyTT.danhsach = "List";
		MyTT.soluongbankovuotquasoluonghientai = "You selected too many.";
		MyTT.giaodichthanhcong = "Transaction completed";
		MyTT.giaodichkothanhcong = "Transaction failed";
		MyTT.sotienthuduoc = "amount sold";
		MyTT.muonketbanvoiban = " wants to be your friend.";
		MyTT.dongyketbanvoiban = " accepted your friend request.";
		MyTT.banbichuphongmoirangoai = "The room owner kicked you out.";
		MyTT.koTheDatOViTriHienTai = "Can not put the item here!";
		MyTT.koconnguoichoitrongphong = "This room is empty. We moved you to the waiting room.";
		MyTT.bancomuonnangcap = "Do you want to upgrade";
		MyTT.lencapdo = " to level: ";
		MyTT.cosucchua = " with capacity: ";
		// Both casings of each currency pair are set here, with the same text in each pair.
		MyTT.luong = "Gems";
		MyTT.luongkhoa = "Locked Gems";
		MyTT.xu = "Coins";
		MyTT.Luong = "Gems";
		MyTT.LuongKhoa = "Locked Gems";
		MyTT.Xu = "Coins";
		MyTT.free = "Free";
		MyTT.tinden = "Messages";
		MyTT.clan = "Clan";
		MyTT.otrong = "Empty slot: ";
		MyTT.detangcho = " to send to ";
		MyTT.lienketixdelio = "Your character is successfully connected to your Ixdelio account";
		MyTT.lienketfacebook = "Your character is successfully connected to your Facebook account";
		MyTT.dangnhaptaikhoanthanhcong = "Login Ixdelio account successful.";
		MyTT.dangnhaptkfbthanhcong = "Login Facebook Account successful.";
		MyTT.xoataikhoanimeilogintkteam1 = "Your character is not registered. If you switch to account: ";
		MyTT.xoataikhoanimeilogintkteam2 = "this character will be deleted. Do you want to switch?";
		MyTT.kothethuchienyeucaunay = "Error! This log-in name has already been used.";
		// Lower-case duration units, kept apart from Ngay, Thang and Nam set further down.
		MyTT.gio = "hour";
		MyTT.phut = "minute";
		MyTT.giay = "second";
		MyTT.ngay = "day";
		MyTT.ngayhethan = "Expiration day";
		MyTT.vucong = "Dancer";
		MyTT.lamvuon = "Gardener";
		MyTT.bancomuonxoa = "Do you want to remove ";
		MyTT.rakhoidanhsach = "from your list";
		MyTT.kocodotrongruong = "Your inventory is empty!";
		MyTT.topserver = "Top Server List";
		MyTT.moivaophongnhay = " wants to dance with you!";
		MyTT.boy = "Boy";
		MyTT.girl = "Girl";
		MyTT.tuychinhphimbam = "Move the screen button position";
		MyTT.capdomokhoa = "Farm Lv Unlocked:";
		MyTT.MuonMoiBanVeNha = " wants to invite you to their home?";
		MyTT.DaVeNhaBan = " is at your home. Do you want to go home?";
		MyTT.KoTheVaoNhaCua = "Can not go to the house of ";
		MyTT.BanMuonThoatGame = "Do you want to exit?";
		MyTT.SaiMatKhauVuiLongDangNhapLai = "Wrong password, please try again.";
		MyTT.BanMuonTangQua = "Do you want to send ";
		MyTT.cho = "to";
		MyTT.tangquacho = "Send gift to ";
		MyTT.thanhcong = "successfully";
		MyTT.tangchoban = "send gift to you";
		MyTT.tangcho = "send gift to ";
		MyTT.bankodutien = "You don't have enough money.";
		MyTT.thoihan = "expires in";
		MyTT.giatri_donvi = "value / unit";
		MyTT.dangketnoifb = "Sending Facebook request";
		MyTT.sudungtaikhoan = "using account";
		MyTT.dangsudungtk = "You are using account";
		MyTT.maphong = "Room ID";
		MyTT.KhoangCach = "Distance to you: ";
		MyTT.DiaChi = "Address: ";
		MyTT.KoXacDinh = "Unidentifed";
		MyTT.NapLuongTheCao = "Topup";
		MyTT.seri = "Seri Number";
		MyTT.mathe = "Card Code";
		MyTT.BanMuonCapNhatduLieu = "Do you want to download our latest songs? Use wifi for faster speed with no 3G charges.";
		MyTT.BanMuonKhoiKhoiDongLai = "Data downloaded. Re-login now to update?";
		MyTT.tongDungLuongDuLieu = " Total size of download data is: ";
		MyTT.bandamua = "You bought ";
		MyTT.tongdiem = "Total Points";
		MyTT.diemtim = "Heart Points";
		MyTT.bancomuonmohopqua = "Do you want to open";
		MyTT.voisoluong = "quantity: ";
		MyTT.mo = "Open";
		MyTT.danhsachnv = "Missions";
		MyTT.nhannv = "Accept";
		MyTT.huynv = "Cancel";
		MyTT.nhanqua = "Accept gift";
		MyTT.bancomuonhuynv = "Do you want to cancel this mission?";
		MyTT.chonbannhay = "Choose partner";
		MyTT.bandanhannv = "Mission accepted.";
		MyTT.BanMuonTaiBaiHat = "Download this song? ";
		MyTT.DungLuong = " data size: ";
		MyTT.DangTaiNhacXinChoTrongGiayLat = "Downloading, please wait...!";
		MyTT.TaiDuLieu = "Get data";
		MyTT.KoThayPhanHoiTuMayChu = "No server response. Try again?";
		MyTT.DangLayThongTin = "Retrieving data. Please wait.";
		MyTT.BanMuonDungTaiDuLieu = "Stop downloading data?";
		MyTT.stop = "Stop";
		MyTT.DangKetNoiLai = "Reconnecting! Please make sure your internet connection is stable.";
		MyTT.yeucauthatbai = "Server request failed!";
		MyTT.DaGuiyeuCauKetBan = "Friend request sent!";
		MyTT.DaGuiXinDenThamNha = "Home invitation sent!";
		MyTT.DaGuiMoiDenThamNha = "Home invitation received!";
		MyTT.BanMuonBan = "Do you want to sell? ";
		MyTT.BanMuonXemLaiHuongDanNhay = "Watch tutorial again?";
		MyTT.BanMuonBoQuaHuongDanNhay = "Skip tutorial?";
		MyTT.ketbanvachat = "Friend request sent. Do you want to chat with ";
		MyTT.TimBan = "Find friend";
		MyTT.hinhthucdangnhapixdelio = "You are connected with your Ixdelio account.";
		MyTT.hinhthucdangnhapfacebook = "You are connected with your Facebook account.";
		MyTT.BanMuonDungHoatDongHienTai = "Fee is non-refundable. Do you want to stop?";
		MyTT.KhongConChoTrong = "No empty slots";
		MyTT.chung = "General";
		MyTT.chat = "Chat";
		MyTT.guibuzzdenban = "Buzzed you.";
		MyTT.DiChuyenDenPhongMuonSOnHoacLatGach = "Use the Paint Bucket to change walls or floors.";
		MyTT.yes = "Yes";
		MyTT.no = "No";
		MyTT.cancel = "Cancel";
		MyTT.selectt = "Select";
		MyTT.invite = "Invite";
		MyTT.phong = "Room";
		MyTT.OK = "OK";
		MyTT.pleaseWait = "Please wait";
		MyTT.login = "Login";
		MyTT.register = "Register";
		MyTT.buy = "Buy";
		MyTT.chuaNhapDuThongTin = "Not enough information.";
		MyTT.chuacapnhathinhanh = "This image has not been updated!";
		MyTT.reporthinhanhxau = "Report this as a bad image?";
		// Replaces the restart prompt set by changeLange whenever this table loads, so before
		// start the prompt reads in English after a switch to English.
		MyTT.KhoiDongLaiDeDoiNgonNgu = "Restart game to update the language?";
		MyTT.Bat = "On";
		MyTT.Tat = "Off";
		MyTT.KiemTraMuaHangTrongStore = "Checking purchase. Please wait...";
		MyTT.MuaHangThanhCong = "Purchase successful. Adding item to your account now.";
		MyTT.MuaHangThatBai = "ERROR. Please try again or contact admin for help.";
		MyTT.BamVaoQuangCaoDeNhanKimCuong = "Please click screen ads to receive free diamonds!";
		MyTT.BanMuonHuyNhiemVu = "Cancel quest?";
		MyTT.MatKetNoi = "Connection lost! Click OK to reconnect.";
		MyTT.nhapkodung = "Invalid Information";
		MyTT.thongtin = "Information";
		MyTT.nangcapthanhcong = "Update Successful!";
		MyTT.gioihankytu160 = "(160 characters)";
		MyTT.SoanTinNhan = "Write message: ";
		MyTT.GuiDen = " Send to ";
		MyTT.EmailSDT = "Email (optional)";
		MyTT.TaiKhoanSeKoDcBaoMat = "Attention: Add e-mail to keep your account safe!";
		MyTT.BanMuonDangKyTk = "Register account: ";
		MyTT.BanMuonXoaFileLuuNay = "Delete this saved file?";
		MyTT.DaLuuVanNhay = "Saved";
		MyTT.ChoiMoi = "New game";
		MyTT.ChoiNhanh = "Quick play";
		MyTT.BanMuonTaoNhanVatMoi = "Create new character? (Current character will be deleted if not linked to your FB or Ixdelio account!)";
		MyTT.createClan = "Create FAM";
		MyTT.joinClan = "Join FAM";
		MyTT.listClan = "FAM List";
		MyTT.clanName = "FAM Name";
		MyTT.chuClan = "FAM Leader";
		MyTT.thanhvien = "Members";
		MyTT.thongbaoclan = "FAM Messages";
		MyTT.lvClan = "Level";
		MyTT.myClan = "My FAM";
		MyTT.rankClan = "FAM Leaderboard";
		MyTT.searchClan = "Find FAM";
		MyTT.gem = "gem";
		MyTT.Gem = "Gem";
		MyTT.nhiemvu = "Quest";
		MyTT.cuahang = "Shop";
		MyTT.quanly = "Manage";
		MyTT.phoClan = "FAM Deputy Leader";
		MyTT.donggop = "Donate";
		MyTT.chuataoclan = "You haven't joined a FAM yet";
		MyTT.chuacodulieu = "Data not found";
		MyTT.roiclan = "Leave FAM";
		MyTT.bancomuonroiclan = "Do you want to leave this FAM ?";
		MyTT.bancomuonhuyclan = "Do you want to close this FAM ?";
		MyTT.admin = "Admin";
		MyTT.fam = "FAM";
		MyTT.thamnhaban = "Visit friend home";
		MyTT.nhamau = "Model House";
		MyTT.huyclan = "Close FAM";
		MyTT.kotimthay = "Can’t find";
		MyTT.BanMuonXemQuangCao = "Watch this video?";
		MyTT.XinChoGiayLatDeTaiQC = "Linking to video. Please wait.";
		MyTT.HienTaiKoCoQC = "No videos available. Try again later!";
		MyTT.tong = "Total";
		MyTT.trove = "Return";
		MyTT.lichsuhonnhan = "Marriage History";
		MyTT.Ngay = "Day";
		MyTT.Thang = "Month";
		MyTT.Nam = "Year";
		MyTT.Sansang = "Ready!";
		MyTT.DangGhiAm = "Recording...";
		MyTT.DaGhiAm = "Recording done!";
		MyTT.Chatvoice = "Voice chat";
		MyTT.dangphat = "Playing...";
		MyTT.doNotSelectImage = "Please select an image.";
		// cap begins with a space, as in the other three tables.
		MyTT.cap = " register";
		MyTT.cmnd = "ID number";
		MyTT.NoiCap = "Issued by";
		MyTT.LayThongTinViTriBiLoi = "Location error!";
		MyTT.VuiLongBatDinhVi = "Please turn on the locator!";
		MyTT.KhoangCachDenDich = "Distance to destination: ";
		MyTT.DeDTNamNgang = "Place phone horizontally for more accuracy!";
		MyTT.ThietBiKoHoTroLaBan = "Your device does not support compass.";
		MyTT.KoDuDungLuongBoNho = "Our of memory! Space needed to download data: ";
		MyTT.BanMuonSuDung = "Do you want to use ";
		MyTT.BanNhanDuoc = "You get ";
		MyTT.KoCoVatPhamBatPet = "Go to the pet shop to buy items to catch pets!";
		MyTT.BanMuonChoThuAn = "Give your current pet ";
		MyTT.BanKoCoThucAnChoPet = "Go to the pet shop to buy food for your pets!";
		MyTT.TruongDuaPet = "PET ARENA";
		MyTT.ThoiGianDatCuoc = "Time left: ";
		MyTT.TongTienCuoc = "Money bet: ";
		MyTT.BanMuonHuyDatCuoc = "Cancel your bet?";
		MyTT.ChonPetMuonDatCuoc = "Select a pet first.";
		MyTT.Win = "Win: ";
		MyTT.TyLe = "Rate: ";
		MyTT.PhongDo = "Performance: ";
		MyTT.Suckhoe = "Health: ";
		MyTT.DatCuoc = "Bet";
		MyTT.TienCuoc = "Money bet: ";
		MyTT.KetQua = "PET WIN";
		MyTT.TienThang = "Money won: ";
		MyTT.TienThue = "Tax: ";
		MyTT.TienNhanDuoc = "Money received: ";
		MyTT.VanDuaTiepTheoSeDienRa = "Next race starts in ";
		// Tutorial captions in capitals, set just before the help runs.
		MyTT.TIEPTHEO = "NEXT";
		MyTT.BOQUA = "SKIP";
		MyTT.BAMDETHOAT = "TOUCH SCREEN TO EXIT";
		// First tutorial run, help1 to help30, all assigned here.
		MyTT.help1 = "Welcome to Avatar Musik";
		MyTT.help2 = "Lets learn the basic Bubble and 4K Dance styles.";
		MyTT.help3 = "Use the Arrow Buttons to control your dance movements.";
		MyTT.help4 = "The Dance Keys move from left to right.";
		MyTT.help5 = "Touch the Arrow Buttons in the same order.";
		MyTT.help6 = "You must finish all keys on the Dance Bar before the marble reaches the light.";
		MyTT.help7 = "When the marble reaches the light, you must click the OK Button.";
		MyTT.help8 = "Great job!";
		MyTT.help9 = "Congratulations! You finished your first dance move.";
		MyTT.help10 = "OK, the red keys are reverse dance keys.";
		MyTT.help11 = "When you see a red key, you must touch its opposite.";
		MyTT.help12 = "Give it a try.";
		MyTT.help13 = "Just touch the arrow that matches the dance keys.";
		MyTT.help14 = "When the marble on the dance bar reaches the light area,";
		MyTT.help15 = "Touch the OK Button to start dancing!";
		MyTT.help16 = "Cool.. just remember to do the opposite arrow on red keys!";
		MyTT.help17 = "Use the MOD button if you want to change the position of the OK or Arrow Buttons.";
		MyTT.help18 = "Just pull them to the position you prefer. You even can zoom in or out.";  
		MyTT.help19 = "When you are happy, just touch the MOD button again to save it."; 
		MyTT.help20 = "Congratulations, you just mastered our basic tutorial.";
		MyTT.help21 = "Are you ready to learn some advanced features?";
		MyTT.help22 = "Try finishing all these dance keys.";
		MyTT.help23 = "Then touch the OK Button as the marble reaches the light.";
		MyTT.help24 = "Well done, let keep going!";
		MyTT.help25 = "Yeah!";
		MyTT.help26 = "WOW!"; 
		MyTT.help27 = "You did a good job!";
		MyTT.help28 = "Let try to complete 3 bars of dance keys.";
		MyTT.help29 = "You are a natural!";
		MyTT.help30 = "It looks like you are ready to hit the AM Dance Floor!";

		// Second tutorial run, help50 to help71. This table assigns nothing for help72 to help75.
		MyTT.help50 = "Bubble Dance has 4 kinds of bubbles: Touch, Slide, Hold and Beat.";
		MyTT.help51 = "Let’s take a look at Touch bubbles first.";
		MyTT.help52 = "Wait for the outside circle to shrink to match the bubble size.";
		MyTT.help53 = "Then try to touch when they are identical sizes.";
		MyTT.help54 = "The closer they match, the more points you earn!";
		MyTT.help55 = "Next is the Slide Bubble, which contains an arrow inside.";
		MyTT.help56 = "Wait for the outside circle to shrink to match the bubble, and then slide in that direction";
		MyTT.help57 = "You must try to slide in a distance equal to the largest outside circle.";
		MyTT.help58 = "Hold Bubbles are a little different.  Wait for the outside circle to match the bubble size, then touch and hold.";
		MyTT.help59 = "A new circle will then get bigger. Release your hold when it matches the size of the outside circle.";
		MyTT.help60 = "For maximum points, you must touch and then release at the perfect times.";
		MyTT.help61 = "Beat Bubble is the last but most important bubble. It multiplies the points of your previous bubbles.";
		MyTT.help62 = "So don't miss this bubble, or you could lose all your points!";
		MyTT.help63 = "It works the same as a Touch Bubble, so just wait until the outside shrinks to match the bubble size.";
		MyTT.help64 = "Bubble dancing is fun, but takes lots of practice.";
		MyTT.help65 = "Mastering bubbles is all about timing.";
		MyTT.help66 = "And perfect timing leads to prefect scores.";
		MyTT.help67 = "When you earn prefect points continuously, your Combo Points will build up.";
		MyTT.help68 = "You will see stars to help you keep track of this important bonus.";
		MyTT.help69 = "But one mistake and your Combo Points will drop to 0.";
		MyTT.help70 = "So keep your Combo points high for as long as possible.";
		MyTT.help71 = "Let’s now talk about 4k Dance Style.";
		
		// Third tutorial run, help100 to help130, followed by the six helpIntro lines.
		MyTT.help100= "Every time you login, you will start at your home."; 
		MyTT.help101 = "Here are some basic features.";
		MyTT.help102 = "Getting around Avatar World is pretty easy."; 
		MyTT.help103 = "To move, just touch on the screen where you want to go.";
		MyTT.help104 = "If ok, a blue arrow will appear and your character will start to move.";
		MyTT.help105 = "Touch the screen to give it a try.";   
		MyTT.help106 = "To look around, hold and pull the screen.";
		MyTT.help107 = "To rotate camera, touch and pull two fingers left or right.";
		MyTT.help108 = "To change camera height, touch and pull two fingers up or down.";
		MyTT.help109 = "To zoom in or out, use two fingers either push together or pull apart.";
		MyTT.help110 = "Pretty easy stuff, but what if you want to leave an area?"; 
		MyTT.help111 = "Just look for a bouncing yellow arrow.";
		MyTT.help112 = "To leave your home, touch the yellow arrow near the door."; 
		MyTT.help113 = "Decorate your garden and plant trees to make your home beautiful."; 
		MyTT.help114 = "If you want to leave your home, a bus station is right of your home.";
		MyTT.help115 = "To go to the city, touch the yellow arrow at the bus station."; 
		MyTT.help116 = "Use the City Map to select the area you want to go.";
		MyTT.help117 = "Select Suburbs on the City Map to return home."; 
		MyTT.help118 = "Select Park for a beautiful place to play games and hang out with friends."; 
		MyTT.help119 = "Select Airport to go to the Beach and Couples Dancing Stage.";
		MyTT.help120 = "Select Shopping Center to find lots of clothes and accessories.";
		MyTT.help121 = "Select Dance Center to dance with friends.";
		MyTT.help122 = "Areas under constructions are special areas coming to AM soon!"; 
		MyTT.help123 = "Head to the Dance Center.  I want to show you some basic dance moves!";
		MyTT.help124 = "At the Dance Center, you can play, shop, dance, or enjoy a cup of coffee with friends.";
		MyTT.help125 = "Head left and enter the Dance Club."; 
		MyTT.help126 = "Find or create a dance room in the lounge.";
		MyTT.help127 = "To create a room, enter your name and choose the waiting room style.";  
		MyTT.help128 = "In the waiting room, you can select songs, dance floor, dance mode, and dance level."; 
		MyTT.help129 = "Then click Start to dance.";
		MyTT.help130 = "When returning home, look for the home with your name board. If you do not see it, move to the yellow arrow on the left.";
		MyTT.helpIntroShop = "Check out the latest fashion at the Clothes Shop."; 
		MyTT.helpIntroATM = "ATM is used to top up.";
		MyTT.helpIntroCafe = "The Cafe is a great place to meet and chat with friends.";
		MyTT.helpIntroChangeArea = "Use the Area Board to move to new zones. A red sign means that area is full.";
		MyTT.helpIntroArena = "If you are looking for a Dance Competition, head to the Dance Arena.";
		MyTT.helpIntroHall = "This is the stage, where you can go when have free time and talk with many beauty people!";
		
		// The play-time messages come after the help text in this table. The minutes in
		// ChoiGameAnhHuongDenSK are fixed text and do not follow timePlayMax.
		MyTT.ChoiGameAnhHuongDenSK = "Played more than 180 minutes a day isn’t healthy.";
		MyTT.ThoiGianChoiConLai = "Playtime remaining:";
		MyTT.BanDaChoiDuThoiGianHomNay = "Your playtime has expired for today. Let play again tomorrow.";
		MyTT.waitTime = "Open time";
		MyTT.time = "Time";
		MyTT.opened = "Opened";
		MyTT.send = "Send";
		MyTT.doYouWantOpenGift = "Do you want to open gift box?";
		MyTT.doYouWantOpenQuick = "Do you want to open gift box immediately?";
		
		MyTT.TuyChinhRiengTu = "Private settings";
		MyTT.CaiDat = "Setup";
		MyTT.ChanTNnguoiLa = "Block messages from strangers";
		MyTT.ChanTNfam = "Block messages from FAM";
		MyTT.ChanKetBan = "Block friend invites";
		MyTT.ChanMoiVeNha = "Block home invites";
		
		MyTT.DangDoi = "Hungry";
		MyTT.CoTheThuHoach = "Harvest";
		MyTT.ThoiGianSong = "Life";
		MyTT.KhoeManh = "Health";
		MyTT.BiBenh = "Sick";
		MyTT.DuocBoiBo = "Accumulated";
		MyTT.DangPhatTrien = "Growing";
		MyTT.ChoAn = "Feeding: ";
		MyTT.ThuHoach = "Harvest: ";
		MyTT.BanCoMuonMoTrangChu = "Open our homepage to view details?";
		MyTT.BanCoMuonMoFanPage = "Open our FB page to view details?";
		
		MyTT.QuaySoMayMan = "Lucky wheel";
		MyTT.RuongDo = "Inventory";
		MyTT.KhoNongTrai = "Warehouse";
		// BanPhaiDatLVFarm ends with ": ", so a level number can follow it.
		MyTT.BanPhaiDatLVFarm = "To unlock this feature, you must be farm level: ";
		
		MyTT.MayChuDangBaoTri = "Maintenance Break. Sorry, the servers are under maintenance. Try again soon.";
		MyTT.trong = " in ";
		MyTT.DaChetViQuaGia = " died of old age.";
		
		// The upgrade messages close this table. The Indonesian and Spanish tables give NangCap
		// through ChuaChonItemNangCap the same English text as here.
		MyTT.KoThanhCong = "Unsuccessful!";
		MyTT.NangCap = "Upgrade";
		MyTT.KoDuNguyenLieu = "Not enough raw materials!";
		MyTT.CoLoiXayRa = "An error has occurred! Please try again.";
		MyTT.Ghep = "Grafting";
		MyTT.ChuaChonDaNangCap = "You have not selected an stone to upgrade!";
		MyTT.ChuaChonItemNangCap = "You have not selected an item to upgrade!";
	}
	
	/// <summary>
	/// Indonesian table, loaded for index 2 everywhere except the world server. Like the Vietnamese
	/// table, it sets help72 to help75 to empty strings.
	/// </summary>
	public static void loadLangeIndo()
	{
		// Each table method logs a line on entry, so the log shows which table was applied last.
		Out.Log("### loadLangeIndo!!");
		MyTT.matkhau = "kata sandi";
		MyTT.chapnhan = "menerima";
		MyTT.tenphong = "nama";
		MyTT.theloai = "Tipe";
		MyTT.huybo = "batal";
		MyTT.tennhanvat = "nama karakter";
		MyTT.sinhnhat = "hari lahir";
		MyTT.gioitinh = " jenis kelamin";
		MyTT.trangphuc = "kostum";
		MyTT.taonhanvat = "membuat karakter";
		// k4 and sfx hold the same values as in the other tables.
		MyTT.k4 = "4K";
		MyTT.bongbong = "Gelembung";
		MyTT.chedo = "Mode";
		MyTT.nhaydon = "Single";
		MyTT.nhaycapdoi = "Couple";
		MyTT.nhaynhom = "Group";
		MyTT.de = "mudah";
		MyTT.kho = "sulit";
		MyTT.ratkho = "gila";
		MyTT.tatca = "semua";
		MyTT.phongcho = "ruang tunggu";
		MyTT.mua = "membeli";
		MyTT.kieu = "Tipe";
		MyTT.nhac = "musik";
		MyTT.dokho = "Level";
		MyTT.sanNhay = "Dance Stage";
		MyTT.capdo = "Mode";
		MyTT.agree = "setuju";
		MyTT.refused = "menolak";
		MyTT.hang = "kelas";
		MyTT.diem = "Point";
		MyTT.danhgia = "penilaian";
		MyTT.vang = "emas";
		MyTT.kinhnghiem = "Exp";
		MyTT.kinhnghiem1 = "pengalaman/satuan";
		MyTT.cup = "Trophi";
		MyTT.chucnang = "fungsi";
		MyTT.sudung = "menggunakan";
		MyTT.thoigiantrong = "waktu tumbuh";
		MyTT.chon = "memilih";
		MyTT.chontatca = "memilih semua";
		MyTT.taikhoan = "Akun";
		MyTT.dangnhap = "Masuk";
		MyTT.DANGNHAP = "Masuk";
		MyTT.nhaplaimatkhau = "konfirmasi kata sandi  lagi";
		MyTT.ngay3 = "3 hari";
		MyTT.thang1 = "1 bulan";
		MyTT.tuan1 = "1 minggu";
		MyTT.vinhvien = "Permanen";
		MyTT.banDaMuaVatPhamThanhCong = "barang berhasil dibeli";
		MyTT.baihat = "lagu";
		MyTT.casi = "penyanyi";
		MyTT.loai = "Tipe";
		MyTT.ngaysudung = "hari kadaluarsa";
		MyTT.nhacnen = "musik latar belakang";
		MyTT.nhacsan = "Dance musik";
		MyTT.sfx = "SFX";
		MyTT.hieuungchung = "efek umum";
		MyTT.hieuungsannhay = "efek menari";
		MyTT.macdinh = "Default";
		MyTT.vudieusoidong = "tarian gembira";
		MyTT.dangtai = "Loading...";
		MyTT.chucnangdangduocxaydung = "fungsi ini sedang dalam perbaikan";
		MyTT.chatluongdohoa = "kualitas grafis";
		MyTT.dohoa = "grafis";
		MyTT.cao = "tinggi";
		MyTT.ratcao = "sangat tinggi";
		MyTT.trungbinh = "sedang";
		MyTT.thap = "rendah";
		MyTT.ratthap = "sangat rendah";
		MyTT.hoinhom = "klan";
		MyTT.danhhieu = "judul";
		MyTT.gioithieubanthan = "perkenalan diri";
		MyTT.vuotquakytuchophep = "Error! kesalahan, pengenalan anda terlalu panjang";
		MyTT.ten = "Nama";
		MyTT.tanthu = "Newbie";
		MyTT.banduoc = "sama";
		MyTT.giaodich = "transaksi";
		MyTT.huygiaodich = "batal";
		MyTT.giatri = "nilai";
		MyTT.soluong = "kuantitas";
		MyTT.thietlap = "pengaturan";
		MyTT.hieuungamthanh = "efek suara";
		MyTT.taikhoanchuaduocdangky = "akun anda tidak terdaftar";
		MyTT.chuaduocbaomat = "tidak aman";
		MyTT.tudong = "otomatis";
		MyTT.dong = "menutup";
		MyTT.doneSMS = "pesan berhasil dikirim";
		MyTT.failSMS = "gagal mengirim pesan";
		// bancomuonmua and voigia have no edge spaces in this table, unlike the Vietnamese and
		// English ones.
		MyTT.bancomuonmua = "apakah anda ingin membeli";
		MyTT.voigia = "bernilai";
		MyTT.odat = "slot";
		MyTT.conlai = "kiri";
		MyTT.dathuhoachduoc = "tersedia untuk memanen";
		MyTT.danhsach = "daftar";
		MyTT.soluongbankovuotquasoluonghientai = "kuantitas yang dipilih tidak bisa lebih dari apa yang anda miliki";
		MyTT.giaodichthanhcong = "transaksi selesai";
		MyTT.giaodichkothanhcong = "transaksi gagal";
		MyTT.sotienthuduoc = "jumlah uang yang dijual";
		MyTT.muonketbanvoiban = "ingin berteman dengan anda";
		MyTT.dongyketbanvoiban = "menerima permintaan pertemanan";
		MyTT.banbichuphongmoirangoai = "anda telah ditendang oleh pemilik room";
		MyTT.koTheDatOViTriHienTai = "tidak dapat meletakkan barang disini";
		MyTT.koconnguoichoitrongphong = "tidak ada pemain di ruangan ini,anda pindah ke ruang tunggu";
		MyTT.bancomuonnangcap = "apakah anda ingin meningkatkan";
		MyTT.lencapdo = " ke level";
		MyTT.cosucchua = "dengan kapasitas";
		// Both casings of each currency pair are set. Here luongkhoa and LuongKhoa hold the same
		// text, as do luong and Luong.
		MyTT.luong = "Gem";
		MyTT.luongkhoa = "berlian Gems";
		MyTT.xu = "koin";
		MyTT.Luong = "Gem";
		MyTT.LuongKhoa = "berlian Gems";
		MyTT.Xu = "koin";
		MyTT.free = "bebas";
		MyTT.tinden = "pesan";
		MyTT.clan = "klan";
		MyTT.otrong = "slot kosong";
		MyTT.detangcho = "kirim ke";
		MyTT.lienketixdelio = "karakter anda berhasil terhubung ke akun GalraRex";
		MyTT.lienketfacebook = "karakter anda berhasil terhubung ke akun facebook";
		MyTT.dangnhaptaikhoanthanhcong = "berhasil masuk ke akun ixdelio";
		MyTT.dangnhaptkfbthanhcong = "berhasil masuk ke akun facebook";
		MyTT.xoataikhoanimeilogintkteam1 = "karakter anda tidak terdaftar,jika anda beralih ke akun";
		MyTT.xoataikhoanimeilogintkteam2 = "karakter anda saat ini akan dihapus.apakah anda ingin dialihkan?";
		MyTT.kothethuchienyeucaunay = "kesalahan!  akun masukan anda menyerupai akun yang anda gunakan";
		// Lower-case duration units, separate from Ngay, Thang and Nam set further down.
		MyTT.gio = "jam";
		MyTT.phut = "menit";
		MyTT.giay = "detik";
		MyTT.ngay = "hari";
		MyTT.ngayhethan = "hari kadaluarsa";
		MyTT.vucong = "penari";
		MyTT.lamvuon = "tukang kebun";
		MyTT.bancomuonxoa = "apakah anda ingin menghapus";
		MyTT.rakhoidanhsach = "dari daftar anda";
		MyTT.kocodotrongruong = "inventori anda tidak ada barang";
		MyTT.topserver = "daftar server teratas";
		MyTT.moivaophongnhay = "ingin mengajak anda ke ruang nari";
		MyTT.boy = "laki-laki";
		MyTT.girl = "perempuan";
		MyTT.tuychinhphimbam = "memindahkan tombol ke posisi layar yang diinginkan";
		MyTT.capdomokhoa = "buka: level kebun";
		MyTT.MuonMoiBanVeNha = "ingin mengajak anda untuk mengunjungi rumahnya";
		MyTT.DaVeNhaBan = "datang ke rumah anda, apakah kamu ingin balik ke rumah?";
		MyTT.KoTheVaoNhaCua = "tidak bisa pergi ke rumah";
		MyTT.BanMuonThoatGame = "apakah kamu ingin keluar";
		MyTT.SaiMatKhauVuiLongDangNhapLai = "kata sandi salah, tolong coba lagi";
		MyTT.BanMuonTangQua = "apakah kamu ingin mengirim ";
		MyTT.cho = "ke";
		MyTT.tangquacho = "kirim hadiah ke";
		MyTT.thanhcong = "berhasil";
		MyTT.tangchoban = "mengirim hadiah ke anda";
		MyTT.tangcho = "kirim hadiah ke";
		MyTT.bankodutien = "anda tidak memiliki cukup uang";
		MyTT.thoihan = "berakhir pada";
		MyTT.giatri_donvi = "nilai/satuan";
		MyTT.dangketnoifb = "mengirim permintaan ke facebook";
		MyTT.sudungtaikhoan = "menggunakan akun";
		MyTT.dangsudungtk = "kamu sedang menggunakan akun";
		MyTT.maphong = "ID Room";
		MyTT.KhoangCach = "jarak anda";
		MyTT.DiaChi = "Alamat: ";
		MyTT.KoXacDinh = "tidak mengenali";
		MyTT.NapLuongTheCao = "top up";
		MyTT.seri = "nomor seri";
		MyTT.mathe = "kode kartu";
		MyTT.BanMuonCapNhatduLieu = "apakah kamu ingin mengunduh seluruh data menari dengan lagu paling terbaru? gunakanlah wifi untuk memiliki kecepatan tertinggi dan tidak akan dikenakan biaya dengan 3G";
		MyTT.BanMuonKhoiKhoiDongLai = "mengunduh data, apakah kamu ingin masuk lagi untuk memperbarui?";
		MyTT.tongDungLuongDuLieu = "ukuran total kebutuhan mengunduh data adalah";
		MyTT.bandamua = "Anda Telah Membeli";
		MyTT.tongdiem = "total point";
		MyTT.diemtim = "point hati";
		MyTT.bancomuonmohopqua = "apakah kamu ingin membuka";
		MyTT.voisoluong = "dengan jumlah";
		MyTT.mo = "membuka";
		MyTT.danhsachnv = "daftar misi";
		MyTT.nhannv = "menerima";
		MyTT.huynv = "membatalkan";
		MyTT.nhanqua = "menerima hadiah";
		MyTT.bancomuonhuynv = "apakah kamu ingin membatalkan misi? ";
		MyTT.chonbannhay = "memilih pasangan";
		MyTT.bandanhannv = "kamu menerima misi";
		MyTT.BanMuonTaiBaiHat = "apakah kamu ingin mengunduh lagu ini?";
		MyTT.DungLuong = "ukuran dari data";
		MyTT.DangTaiNhacXinChoTrongGiayLat = "sedang mengunduh, mohon tunggu..!";
		MyTT.TaiDuLieu = "Get data";
		MyTT.KoThayPhanHoiTuMayChu = "tidak ada balasan dari server. apakah anda ingin di hubungkan kembali?";
		MyTT.DangLayThongTin = "mengembalikan data , mohon tunggu";
		MyTT.BanMuonDungTaiDuLieu = "apakah kamu ingin mengentikan unduhan data?";
		MyTT.stop = "Stop";
		MyTT.DangKetNoiLai = "hubungkan kembali! jika kamu gagal terhubung, tolong cek koneksi internet anda";
		MyTT.yeucauthatbai = "gagal untuk mengirim permintaan ke server";
		MyTT.DaGuiyeuCauKetBan = "permintaan pertemanan terkirim ";
		MyTT.DaGuiXinDenThamNha = "permintaan kunjungan rumah terkirim";
		MyTT.DaGuiMoiDenThamNha = "ajakan kunjungan rumah terkirim";
		MyTT.BanMuonBan = "apakah kamu ingin menjual>";
		MyTT.BanMuonXemLaiHuongDanNhay = "apakah kamu ingin menonton pengajaran lagi?";
		MyTT.BanMuonBoQuaHuongDanNhay = "apakah kamu ingin melewatkan pengajaran?";
		MyTT.ketbanvachat = "permintaan pertemanan terkirim. apakah kamu ingin menobrol dengan";
		MyTT.TimBan = "temukan teman";
		MyTT.hinhthucdangnhapixdelio = "kamu terhubung dengan akun ixdelio";
		MyTT.hinhthucdangnhapfacebook = "kamu terhubung dengan akun facebook";
		MyTT.BanMuonDungHoatDongHienTai = "biaya tiket tidak akan dikembalikan. apakah kamu ingin menghentikan tindakan?";
		MyTT.KhongConChoTrong = "tidak ada slot kosong";
		MyTT.chung = "umum";
		MyTT.chat = "mengobrol";
		MyTT.guibuzzdenban = "mengirim dengungan untuk anda";
		MyTT.DiChuyenDenPhongMuonSOnHoacLatGach = "tolong pindahkan wadah ke ruangan yang ingin dirubah dinding dan lantainya";
		MyTT.yes = "ya";
		MyTT.no = "tidak";
		MyTT.cancel = "batal";
		MyTT.selectt = "memilih";
		MyTT.invite = "mengundang";
		MyTT.phong = "ruang";
		MyTT.OK = "ok";
		MyTT.pleaseWait = "mohon tunggu";
		MyTT.login = "masuk";
		MyTT.register = "mendaftar";
		MyTT.buy = "membeli";
		MyTT.chuaNhapDuThongTin = "tidak cukup informasi";
		MyTT.chuacapnhathinhanh = "gambar ini tidak bisa diperbarui";
		MyTT.reporthinhanhxau = "apakah kamu ingin mengirimkan pemberitahuan gambar yang tidak sah?";
		// Replaces the restart prompt from changeLange when this table loads, so before start the
		// prompt reads in Indonesian.
		MyTT.KhoiDongLaiDeDoiNgonNgu = "apakah kamu ingin kembali memulai untuk memperbarui bahasa?";
		MyTT.Bat = "hidup";
		MyTT.Tat = "mati";
		MyTT.KiemTraMuaHangTrongStore = "cek pembelian. mohon tunggu..!";
		MyTT.MuaHangThanhCong = "berhasil membeli, silahkan tunggu sistem menambah paket ke akun anda";
		MyTT.MuaHangThatBai = "kesalahan terjadi, tolong coba lagi atau hubungi admin untuk menge cek transaksi";
		MyTT.BamVaoQuangCaoDeNhanKimCuong = "tolong klik iklan dilayar untuk mendapatkan berlian gratis";
		MyTT.BanMuonHuyNhiemVu = "apakah kamu ingin membatalkan pencarian?";
		MyTT.MatKetNoi = "koneksi hilang! sentuk ok untuk mencoba kembali terhubung";
		MyTT.nhapkodung = "tidak sah informasi";
		MyTT.thongtin = "informasi";
		MyTT.nangcapthanhcong = "perbaharuan berhasil";
		MyTT.gioihankytu160 = "(160 karakter)";
		MyTT.SoanTinNhan = "menulis teks pesan";
		MyTT.GuiDen = "kirim ke";
		MyTT.EmailSDT = "email(pilihan)";
		MyTT.TaiKhoanSeKoDcBaoMat = "perhatian! akun tidak akan aman tanpa informasi email";
		MyTT.BanMuonDangKyTk = "apakah kamu ingin mendaftar akun";
		MyTT.BanMuonXoaFileLuuNay = "Apakah Anda ingin menghapus file ini?";
		MyTT.DaLuuVanNhay = "disimpan";
		MyTT.ChoiMoi = "Permainan Baru";
		MyTT.ChoiNhanh = "Bermain cepat";
		MyTT.BanMuonTaoNhanVatMoi = "Apakah Anda Ingin Membuat Karakter Baru? ( Catatan : Karakter Saat Ini Akan Terhapus Jika Tidal Sambungkan Dengan Akun GalraRex Atau Facebook!)";
		MyTT.createClan = "Buat FAM";
		MyTT.joinClan = "Gabung FAM";
		MyTT.listClan = "Daftar FAM";
		MyTT.clanName = "Nama FAM";
		MyTT.chuClan = "Pemilik FAM";
		MyTT.thanhvien = "Anggota";
		MyTT.thongbaoclan = "Pengumuman FAM";
		MyTT.lvClan = "Level";
		MyTT.myClan = "My FAM";
		MyTT.rankClan = "FAM Leaderboard";
		MyTT.searchClan = "Cari FAM";
		MyTT.gem = "gem";
		MyTT.Gem = "Gem";
		MyTT.nhiemvu = "Quest";
		MyTT.cuahang = "Shop";
		MyTT.quanly = "Manage";
		MyTT.phoClan = "Wakil Pemilik FAM";
		MyTT.donggop = "Donasi";
		MyTT.chuataoclan = "Kamu Belum Bergabung Dengan FAM";
		MyTT.chuacodulieu = "Data tidak di temukan ";
		MyTT.roiclan = "Tinggalkan FAM";
		MyTT.bancomuonroiclan = "Apakah kamu mau meninggalkan FAM ini? ";
		MyTT.bancomuonhuyclan = "Apakah kamu ingin menghapus FAM ini?";
		MyTT.admin = "Admin";
		MyTT.fam = "FAM";
		MyTT.thamnhaban = "Kunjungi Rumah Teman";
		MyTT.nhamau = "Sample Rumah";
		MyTT.huyclan = "Hapus FAM";
		MyTT.kotimthay = "Tidak Bisa Menemukan";
		MyTT.BanMuonXemQuangCao = "Apakah Anda ingin menonton video?";
		MyTT.XinChoGiayLatDeTaiQC = "Video memuat, harap tunggu sebentar!";
		MyTT.HienTaiKoCoQC = "Tidak ada video sekarang, coba lagi nanti!";
		MyTT.tong = "Total";
		MyTT.trove = "Return";
		MyTT.lichsuhonnhan = "Marital History";
		MyTT.Ngay = "Hari";
		MyTT.Thang = "Bulan";
		MyTT.Nam = "Tahun";
		MyTT.Sansang = "Ready!";
		MyTT.DangGhiAm = "Recoding...";
		MyTT.DaGhiAm = "Recorded!";
		MyTT.Chatvoice = "Chat voice!";
		MyTT.dangphat = "Playing...";
		MyTT.doNotSelectImage = "Silakan pilih gambar!";
		// cap begins with a space, as in the other three tables.
		MyTT.cap = " daftar";
		MyTT.cmnd = "Nomor ID";
		MyTT.NoiCap = "Dikeluarkan oleh";
		MyTT.LayThongTinViTriBiLoi = "Dapatkan lokasi kesalahan informasi!";
		MyTT.VuiLongBatDinhVi = "silahkan aktifkan locator untuk menemukan!";
		MyTT.KhoangCachDenDich = "Jarak ke tujuan: ";
		MyTT.DeDTNamNgang = "Meletakkan telepon horizontal untuk orientasi yang lebih akurat!";
		MyTT.ThietBiKoHoTroLaBan = "Perangkat Anda tidak mendukung kompas!";
		MyTT.KoDuDungLuongBoNho = "Memori tidak cukup untuk mengunduh data Hapus beberapa data perangkat dan restart permainan! Ruang bebas yang diperlukan untuk memuat data ";
		MyTT.BanMuonSuDung = "Apakah Anda ingin menggunakan ";
		MyTT.BanNhanDuoc = "Anda mendapatkan ";
		MyTT.KoCoVatPhamBatPet = "Tidak ada item untuk menangkap hewan peliharaan!";
		MyTT.BanMuonChoThuAn = "Apakah Anda ingin memberikan hewan peliharaan Anda ";
		MyTT.BanKoCoThucAnChoPet = "Kakak tidak memiliki makanan untuk Pet ,pergi ke Pet shop untuk membelinya!";
		MyTT.TruongDuaPet = "PET ARENA";
		MyTT.ThoiGianDatCuoc = "Sisa Waktu: ";
		MyTT.TongTienCuoc = "Total taruhan: ";
		MyTT.BanMuonHuyDatCuoc = "Apakah Kamu ingin membatalkan semua prediksimu?";
		MyTT.ChonPetMuonDatCuoc = "Silahkan pilih pet jagoanmu!";
		MyTT.Win = "Menang: ";
		MyTT.TyLe = "Perbandingan: ";
		MyTT.PhongDo = "Performer: ";
		MyTT.Suckhoe = "Kesehatan: ";
		MyTT.DatCuoc = "Prediksi";
		MyTT.TienCuoc = "Perkiraan Uang: ";
		MyTT.KetQua = "PET MENANG";
		MyTT.TienThang = "Uang Menang: ";
		MyTT.TienThue = "Pajak: ";
		MyTT.TienNhanDuoc = "Uang diterima: ";
		MyTT.VanDuaTiepTheoSeDienRa = "Next race akan di mulai dalam ";
		// Tutorial captions. TIEPTHEO and BOQUA are in lower case here, BAMDETHOAT in capitals.
		MyTT.TIEPTHEO = "selanjutnya";
		MyTT.BOQUA = "melewati";
		MyTT.BAMDETHOAT = "SENTUH LAYAR UNTUK KELUAR";
		// First tutorial run, help1 to help30, all assigned here.
		MyTT.help1 = "selamat datang di avatar musik ";
		MyTT.help2 = "saya tunjukkan beberapa tarian dasar";
		MyTT.help3 = "berikut adalah tombol panah,kamu dapat menggunakan tombol ini untuk mengontrol karakter kamu sambil menari";
		MyTT.help4 = "berikut adalah kunci menari, kamu harus menyelesaikan kunci ini dari kiri ke kanan";
		MyTT.help5 = "membiarkannya menyentuh tombol panah sesuai dengan kunci tari";
		MyTT.help6 = "berikut adalah bar tarian, kamu membutuhkan untuk menyelesaikan kunci tari sebelum marmer pindah ke area tarian bercahaya ";
		MyTT.help7 = "berikut adalah tombol ok. sentuh tombol ini ketika marmer sudah di area menari";
		MyTT.help8 = "Ahayy!";
		MyTT.help9 = "selamat! kamu selesai menari";
		MyTT.help10 = "berikut adalah kunci tarian merah, ini adalah kunci tarian terbalik";
		MyTT.help11 = "ketika kamu melihat kunci merah, kamu harus menyentuh tombol panah terbalik yang sesuai dengan kunci merah";
		MyTT.help12 = "mari kita coba kunci tarian ini";
		MyTT.help13 = "tolong sentuh tombol panah ketika sudah sesuai dengan kunci tarian";
		MyTT.help14 = "mari kita tunggu marmer di bar tarian ini pindah ke daerah tarian cahaya";
		MyTT.help15 = "sentuh tombol ok untuk mulai menari";
		MyTT.help16 = "kerja bagus, ingatlah untuk menyentuh tombol panah terbalik ketika kita memiliki kunci merah";
		MyTT.help17 = "disini adalah tombol modifikasi, kamu dapat menggunakan tombol untuk mengubah posisi tombol panah atau OK";
		MyTT.help18 = "tarik tombol panah atau tombol OK ke posisi yang cocok dilayar kamu.kamu bahkan dapat memperbesar maupun memperkecilnya. ";
		MyTT.help19 = "ketika segalanya terlihat baik. sentuh tombol modifikasi lagi untuk menyimpan posisi dari tombol panah dan tombol OK untuk tarian selanjutnya";
		MyTT.help20 = "selamat, kamu telah selesai diajarkan dasar untuk bermain avatar musik";
		MyTT.help21 = "mari kita menemukan fitur lainnya pada avatar musik!";
		MyTT.help22 = "sekarang, mari kita selesaikan semua kunci tariannya!";
		MyTT.help23 = "mari kita menunggu marmernya pindah ke area cahaya di bar tarian dan sentuh tombol OK. ";
		MyTT.help24 = "lakukan dengan baik, mari kita pergi ke langkah selanjutnya!";
		MyTT.help25 = "Yeahh!";
		MyTT.help26 = "Yeahh!";
		MyTT.help27 = "NJIR!anda melakukan pekerjaan yang baik!";
		MyTT.help28 = "mari kita selesaikan 3 seri dari kunci menari";
		MyTT.help29 = "semoga berhasil selamat bersenang-senang!";
		MyTT.help30 = "yeaahh! akhirnya kami datang ke pusat tarian, ini adalah bagian terbaik dari avatar musik!";

		// Second tutorial run, help50 to help71. help72 to help75 are set at the end of this
		// method.
		MyTT.help50 = "Gelembung dance style, ada 4macam : Sentuh, Slide, Tahan Dan Gelembung Beat";
		MyTT.help51 = "Pertama tama saya akan memperkenalkan kepada Kalian Dance Style gelembung";
		MyTT.help52 = "Anda akan menunggu untuk lingkaran di luar mengecil sama dengan lingkaran gelembung dan Anda sentuh gelembung ini."; 
		MyTT.help53 = "Semakin dekat dari luar lingkaran dan lingkaran gelembung, maka semakin  banyak poin yang anda dapatkan . Jadi mari kita tunggu dan sentuh pada waktu yang tepat!";
		MyTT.help54 = "Mari kita tunggu di luar lingkaran sesuai dengan lingkaran gelembung dan sentuh";
		MyTT.help55 = "Berikutnya saya akan memperkenalkan Anda Bubble Slide, gelembung ini akan berisi panah ke arah mana  digeser";
		MyTT.help56 = "Anda akan menunggu di luar gelembung menyusut sampai sesuai dengan lingkaran gelembung dan Anda harus melakukan slide ke arah panah"; 
		MyTT.help57 = "Ingatlah untuk geser cepat dengan jarak sama dengan terbesar di luar lingkaran. Mari mencoba.";
		MyTT.help58 = "Ini adalah hold bubble , Anda akan menunggu di luar gelembung menyusut sampai sesuai dengan lingkaran gelembung dan Anda Tahan, ingat untuk tidak melepaskan jari Anda terlalu cepat."; 
		MyTT.help59 = "ketika Anda memegang gelembung .Akan Ada  lingkaran baru muncul lingkaran ini membesar  sampai sama dengan ukuran terbesar dari luar lingkaran dan Anda dapat melepaskan jari Anda";
		MyTT.help60 = "Ingatlah untuk menyentuh pada waktu yang tepat dan tidak melepaskan jari Anda terlalu cepat";
		MyTT.help61 = "Yang terakhir adalah Beat Bubble, ini adalah bubble yang paling penting untuk menghitung poin dari gelembung sebelumnya, jika miss gelembung ini Anda akan kehilangan semua poin Anda dari gelembung sebelumnya";
		MyTT.help62 = "Semakin tepat Anda menyentuh maka akan lebih point yang Anda akan dapatkan, jangan lewatkan gelembung ini!";
		MyTT.help63 = "Bagaimana Anda menyentuh gelembung ini yaitu adalah sama dengan type Touch gelembung, menunggu sampai luar lingkaran menyusut sampai sesuai dengan lingkaran gelembung dan sentuh, mari kita coba.";
		MyTT.help64 = "Sekarang mari kita menyelesaikan seri ini dari gelembung di Tingkat Sempurna!";
		MyTT.help65 = "Biarkan menunggu waktu yang tepat untuk mendapatkan titik sempurna dari semua gelembung. Ayo coba!";
		MyTT.help66 = "Ahay Njir , Anda melakukannya dengan benar dan mudah!"; 
		MyTT.help67 = "Ini adalah poin combo, Ketika Anda mengambil poin PERFECT terus menerus, seperti ini akan meningkatkan poin"; 
		MyTT.help68 = "Dalam kasus Anda melewatkan titik sempurna sekali maka poin akan drop down ke 0"; 
		MyTT.help69 = "Semakin banyak combo Anda dapat lakukan maka poin lebih Anda bisa dapatkan, Jumlah bintang akan menunjukkan bagaimana Peningkatannya"; 
		MyTT.help70 = "Mari kita coba untuk terus mendapatkan PERFECT terus menerus untuk meningkatkan combo dan poin anda";
		MyTT.help71 = "Sekarang kita akan beralih ke 4k Dance Style";
		
		// Third tutorial run, help100 to help130, followed by the six helpIntro lines.
		MyTT.help100 = "berikut adalah rumah kamu, ketik kamu masuk ke permainan maka kamu akan disini."; 
		MyTT.help101 = "mari tunjukkan beberapa fitur dasar di permainan ini";
		MyTT.help102 = "yang pertama, kita akan menemukan bagaimana cara untuk pergi ke area yang lain di permainan ini."; 
		MyTT.help103 = "untuk memindahkan karakter kamu, kamu hanya membutuhkan sentuhan ke dimana kamu ingin berpindah pada layar";
		MyTT.help104 = "jika posisi yang bergerak, tanda panah biru akan muncul dan karakter kamu akan berpindah ke posisi itu"; 
		MyTT.help105 = "mari kita mencoba memindahkan karakter ke posisi lain";
		MyTT.help106 = "sangat bagus, kamu dapat memegang dan menarik layar untuk melihat tampilan lain disekitar karakter kamu"; 
		MyTT.help107 = "untuk rotasi kamera kamu, tolong gunakan dua jari dan tarik naik dan turun di dua arah vertikal terbalik"; 
		MyTT.help108 = "untuk mengubah tampilan kamera di posisi yang tinggi, gunakan 2 jari dan tarik keatas dan kebawah dengan arah yang sama pada layar"; 
		MyTT.help109 = "untuk memperbesar atau memperkecil, gunakan 2 jari dan tarik di dua arah horizontal terbalik untuk ke kiri dan ke kanan"; 
		MyTT.help110 = "selanjutnya, kita akan menemukan bagaimana pergi ke area lain dari tempat ini";
		MyTT.help111 = "ketika kamu melihat bergerak naik dan turun panah kuning, itu adalah tempat yang bisa membawa kamu pergi ke area lain"; 
		MyTT.help112 = "mari sentuh panah kuning dekat pintu keluar dari rumah ini";
		MyTT.help113 = "berikutnya kebun kamu, kamu dapat membeli barang dekorasi dan beberapa pohon tanaman disini";
		MyTT.help114 = "mari kita pergi ke depan dan berbelok ke kanan , kamu akan melihat stasiun bus"; 
		MyTT.help115 = "mari pergi ke tanda panan kuning di stasiun bus untuk pergi ke kota"; 
		MyTT.help116 = "ini adalah peta kota, kamu dapat memilih area lain yang kamu inginkan untuk pergi dari sini";
		MyTT.help117 = "ini adalah suburban area , kamu dapat memilih tempat ini jika kamu ingin pergi ke rumah"; 
		MyTT.help118 = "berikut adalah bagian,kamu dapat datang kesini untuk mencari teman-teman atau bermain beberapa kegiatan ketika kamu memiliki waktu luang"; 
		MyTT.help119 = "berikut adalah bandara udara, kamu dapat pergi ke pantai dan tempat menari berpasangan dari sini!"; 
		MyTT.help120 = "berikutnya pusat berbelanja, kamu dapat menemukan banyak pakaian dan aksesoris dari sini"; 
		MyTT.help121 = "berikutnya adalah pusat menari,kamu dapat menemukan teman, bermain permainan tarian disini"; 
		MyTT.help122 = "dan disini banyak area yang berada dalam perbaikan. mari kita menemukannya di avatar musik!"; 
		MyTT.help123 = "sekarang mari kita pergi ke pusat menari, saya akan tunjukkan kamu beberapa langkah dasar dalam menari";
		MyTT.help124 = "disini adalah pusat tarian , kamu dapat bermain beberapa kegiatan, membeli baju, mendapat secangkir kopi atau menari dengan teman kamu disini "; 
		MyTT.help125 = "mari pindah ke kiri, kamu akan melihat pintu klub dansa"; 
		MyTT.help126 = "berikut adalah ruang santai, kamu dapat memilih ruang, menemukan ruang atau menciptakan ruang baru untuk menari.";
		MyTT.help127 = "mari klik untuk menciptakan ruang baru , tulis nama kamu, pilih gaya ruang tunggu kamu untuk menciptakan ruangan baru! "; 
		MyTT.help128 = "disini ruangan tunggu, kamu dapat memilih lagu, lantai dansa, gaya menari, level menari sebelum memulai menari"; 
		MyTT.help129 = "mari klik tombol mulai untuk memulai tarian";
		MyTT.help130 = "ketika kamu pergi ke rumah dari kota, jika papan nama di depan rumah bukan nama kamu, tolong bergerak ke kiri ke panah kuning untuk pergi ke rumah kamu"; 
		
		MyTT.helpIntroShop = "ini adalah toko pakaian dimana kamu dapat mebeli beberapa pakaian yang baru dan cantik!";
		MyTT.helpIntroATM = "berikutnya adalah ATM , kamu dapat top up untuk uang disini"; 
		MyTT.helpIntroCafe = "berikutnya adalah kafe, mari ajak teman kamu untuk datang dan mengobrol!"; 
		MyTT.helpIntroChangeArea = "disini adalah papan area, kamu dapat pindah ke area lain dari papan ini untuk melihat teman kamu. tanda merah berarti area ini penuh dan kamu tidak dapat pergi ke area itu";
		MyTT.helpIntroArena = "ini adalah wilayah menari kita dapat melihat banyak kompetisi menari"; 
		MyTT.helpIntroHall = "Ini adalah tahap, di mana Anda dapat pergi ketika memiliki waktu luang dan berbicara dengan banyak orang kecantikan!";
		
		MyTT.ChoiGameAnhHuongDenSK = "Bermain lebih dari 180 menit sehari akan mempengaruhi kesehatan!"; 
		MyTT.ThoiGianChoiConLai = "Bermain waktu yang tersisa:";
		MyTT.BanDaChoiDuThoiGianHomNay = "Anda memiliki cukup waktu untuk bermain hari ini, hanya istirahat dan terus bermain besok!";  
		MyTT.waitTime = "Terbuka waktu";
		MyTT.time = "Waktu";
		MyTT.opened = "Dibuka"; 
		MyTT.send = "Kirim";
		MyTT.doYouWantOpenGift = "Apakah Anda ingin membuka kotak hadiah?";
		MyTT.doYouWantOpenQuick = "Apakah Anda ingin cepat membuka kotak hadiah?";
		MyTT.TuyChinhRiengTu = "Pengaturan Privasi";
		MyTT.CaiDat = "Setup";
		MyTT.ChanTNnguoiLa = "Block pesan dari orang tidak di kenal";
		MyTT.ChanTNfam = "Block pesan dari FAM"; 
		MyTT.ChanKetBan = "Block invite teman";
		MyTT.ChanMoiVeNha = "Block invite ke rumah";
		MyTT.DangDoi = "Lapar";
		MyTT.CoTheThuHoach = "Bisa memanen";
		MyTT.ThoiGianSong = "Waktu hidup";
		MyTT.KhoeManh = "Sehat";
		MyTT.BiBenh = "Sakit";
		MyTT.DuocBoiBo = "Dipupuk";
		MyTT.DangPhatTrien = "Bertumbuh";
		MyTT.ChoAn = "Makan: ";
		MyTT.ThuHoach = "Memanen: ";
		MyTT.BanCoMuonMoTrangChu = "Apakah Kamu ingin membuka game homepage untuk melihat informasi?";
		MyTT.BanCoMuonMoFanPage = "Apakah Kamu ingin membuka game fanpage untuk melihat informasi?";
		MyTT.QuaySoMayMan = "Roda beruntung";
		MyTT.RuongDo = "Inventori";
		MyTT.KhoNongTrai = "Gudang";
		MyTT.BanPhaiDatLVFarm = "Untuk membuka fitur ini Anda memerlukan farm level ";
		MyTT.MayChuDangBaoTri = "Server sedang dalam pemeliharaan, mohon maaf atas ketidaknyamanan ini.";
		// trong keeps its surrounding spaces, as in the other three tables, so it can sit between
		// two other pieces of text.
		MyTT.trong = " di ";
		MyTT.DaChetViQuaGia = " Meninggal karena terlalu tua.";
		
		// The upgrade messages from NangCap to ChuaChonItemNangCap hold the same English text as
		// the English table, so those labels read in English while this table is loaded.
		MyTT.KoThanhCong = "Gagal!";
		MyTT.NangCap = "Upgrade";
		MyTT.KoDuNguyenLieu = "Not enough raw materials!";
		MyTT.CoLoiXayRa = "An error has occurred! Please try again.";
		MyTT.Ghep = "Grafting";
		MyTT.ChuaChonDaNangCap = "You have not selected an stone to upgrade!";
		MyTT.ChuaChonItemNangCap = "You have not selected an item to upgrade!";
		// BanMuonRoiTruongDua is assigned near the end here, while the Vietnamese and Spanish
		// tables set it with the pet race strings. Its place in the listing has no effect.
		MyTT.BanMuonRoiTruongDua = "Apakah kamu ingin meninggalkan arena pet?";
		MyTT.help72 = string.Empty;
		MyTT.help73 = string.Empty;
		MyTT.help74 = string.Empty;
		MyTT.help75 = string.Empty;
	}
	
	/// <summary>
	/// Spanish table, loaded for index 2 only on the world server. Like the Vietnamese table, it
	/// sets help72 to help75 to empty strings.
	/// </summary>
	public static void loadLangeSpan()
	{
		// The log text names this table "Esp" while the method is called loadLangeSpan, so log
		// searches need the logged text.
		Out.Log("### loadLangeEsp!!");
		MyTT.matkhau = "Contraseña";
		MyTT.chapnhan = "Confirmar";
		MyTT.tenphong = "Nombre";
		MyTT.theloai = "Tipos";
		MyTT.huybo = "Cancelar";
		MyTT.tennhanvat = "Nombre de Personaje";
		MyTT.sinhnhat = "Cumpleaños";
		MyTT.gioitinh = "Sexo";
		MyTT.trangphuc = "Costumbre";
		MyTT.taonhanvat = "Crear Personaje";
		// k4 and sfx hold the same values as in the other tables.
		MyTT.k4 = "4K";
		MyTT.bongbong = "Burbuja";
		MyTT.chedo = "Modo";
		MyTT.nhaydon = "Solo";
		MyTT.nhaycapdoi = "Pareja";
		MyTT.nhaynhom = "Grupo";
		MyTT.de = "Fácil";
		MyTT.kho = "Difícil";
		MyTT.ratkho = "Loco";
		MyTT.tatca = "Todos";
		MyTT.phongcho = "Sala de Espera";
		MyTT.mua = "Comprar";
		MyTT.kieu = "Tipo";
		MyTT.nhac = "Música";
		MyTT.dokho = "Nivel";
		MyTT.sanNhay = "Escenario de Baile";
		MyTT.capdo = "Modo";
		MyTT.agree = "De acuerdo";
		MyTT.refused = "Rechazar";
		MyTT.hang = "Rango";
		MyTT.diem = "Punto";
		MyTT.danhgia = "Trofeo";
		MyTT.vang = "Oro";
		MyTT.kinhnghiem = "EXP";
		MyTT.kinhnghiem1 = "Experiencia";
		MyTT.cup = "Trofeo";
		MyTT.chucnang = "Función";
		MyTT.sudung = "Usar";
		MyTT.thoigiantrong = "Tiempo de Crecimiento";
		MyTT.chon = "Elegir";
		MyTT.chontatca = "Elegir Todos";
		MyTT.taikhoan = "Cuenta";
		MyTT.dangnhap = "Iniciar sesión ";
		MyTT.DANGNHAP = "Iniciar sesión ";
		MyTT.nhaplaimatkhau = "Confirmar Contraseña";
		MyTT.ngay3 = "3 días";
		MyTT.thang1 = "1 mes";
		MyTT.tuan1 = "1 semana";
		MyTT.vinhvien = "Permanente";
		MyTT.banDaMuaVatPhamThanhCong = "Este objecto se compró con éxito.";
		MyTT.baihat = "Canción";
		MyTT.casi = "Cantante";
		MyTT.loai = "Tipo";
		MyTT.ngaysudung = "Fecha de Vencimiento";
		MyTT.nhacnen = "Música de Fondo";
		MyTT.nhacsan = "Música de Baile";
		MyTT.sfx = "SFX";
		MyTT.hieuungchung = "Efecto General";
		MyTT.hieuungsannhay = "Efecto de Danza";
		MyTT.macdinh = "El Valor por Defecto";
		MyTT.vudieusoidong = "Emocionada Danza";
		MyTT.dangtai = "Cargando...";
		MyTT.chucnangdangduocxaydung = "Esta función está en construcción.";
		MyTT.chatluongdohoa = "Calidad de Gráficos";
		MyTT.dohoa = "Gráficos";
		MyTT.cao = "Alto";
		MyTT.ratcao = "Muy Alto";
		MyTT.trungbinh = "Mediana";
		MyTT.thap = "Bajo";
		MyTT.ratthap = "Muy Bajo";
		MyTT.hoinhom = "Equipo";
		MyTT.danhhieu = "Título";
		MyTT.gioithieubanthan = "Introducción del uno Mismo";
		MyTT.vuotquakytuchophep = "Error! Tu introducción es demasiado larga.";
		MyTT.ten = "Nombre";
		MyTT.tanthu = "Novato";
		MyTT.banduoc = "Vendido";
		MyTT.giaodich = "Transacción";
		MyTT.huygiaodich = "Cancelar";
		MyTT.giatri = "Precio";
		MyTT.soluong = "Cantidad";
		MyTT.thietlap = "Configuración";
		MyTT.hieuungamthanh = "Efecto Sonoro";
		MyTT.taikhoanchuaduocdangky = "Tu cuenta no está registrado";
		MyTT.chuaduocbaomat = "No garantizado";
		MyTT.tudong = "Auto";
		MyTT.dong = "Cerrado";
		MyTT.doneSMS = "Mensaje enviado con éxito!";
		MyTT.failSMS = "Error! Mensaje no enviado!";
		// Here bancomuonmua holds a whole question with no trailing space, while voigia still
		// begins with a space.
		MyTT.bancomuonmua = "Quieres comprar?";
		MyTT.voigia = " valor: ";
		MyTT.odat = "recuadro";
		MyTT.conlai = "Restante: ";
		MyTT.dathuhoachduoc = "listo para Cosechar";
		MyTT.danhsach = "Lista";
		MyTT.soluongbankovuotquasoluonghientai = "No tienes suficiente de este artículo.";
		MyTT.giaodichthanhcong = "Transacción con éxito";
		MyTT.giaodichkothanhcong = "Error de Transacción ";
		MyTT.sotienthuduoc = "Total Vendido";
		MyTT.muonketbanvoiban = " envió la solicitud de amistad. ¿Quieres responder?";
		MyTT.dongyketbanvoiban = " ha aceptado tu solicitud de amistad";
		MyTT.banbichuphongmoirangoai = "El propietario de la sala te echó.";
		MyTT.koTheDatOViTriHienTai = "No puede poner este sitio aquí!";
		MyTT.koconnguoichoitrongphong = "Esta sala está vacía. Te devolvieron a la sala de espera.";
		MyTT.bancomuonnangcap = "¿Quieres mejorar?";
		MyTT.lencapdo = "a nivel: ";
		MyTT.cosucchua = "Con Capacidad: ";
		// Both casings of each currency pair are set. LuongKhoa ends with a space that luongkhoa
		// lacks.
		MyTT.luong = "Gemas";
		MyTT.luongkhoa = "Gemas Cerradas";
		MyTT.xu = "Monedas";
		MyTT.Luong = "Gemas";
		MyTT.LuongKhoa = "Gemas Cerradas ";
		MyTT.Xu = "Monedas";
		MyTT.free = "Gratis";
		MyTT.tinden = "Mensajes";
		MyTT.clan = "Clan";
		MyTT.otrong = "Ranura Vacía: ";
		MyTT.detangcho = " donar a ";
		MyTT.lienketixdelio = "Tu personaje está conectado con éxito a la cuenta de Ixdelio";
		MyTT.lienketfacebook = "Tu personaje está conectado con éxito a la cuenta de Facebook";
		MyTT.dangnhaptaikhoanthanhcong = "Iniciar sesión de Ixdelio con éxito";
		MyTT.dangnhaptkfbthanhcong = "Iniciar sesión de Facbook con éxito";
		MyTT.xoataikhoanimeilogintkteam1 = "Si cambias a la cuenta, tu personaje no está registrado ";
		MyTT.xoataikhoanimeilogintkteam2 = "Tu personaje actual será borrado. ¿Quieres cambiarlo?";
		MyTT.kothethuchienyeucaunay = " Tu cuenta de entrada se asemeja a tu cuenta de uso ";
		// Lower-case duration units, separate from the Ngay, Thang and Nam fields, which this
		// table also writes in lower case.
		MyTT.gio = "hora";
		MyTT.phut = "minuto";
		MyTT.giay = "segunda";
		MyTT.ngay = "día";
		MyTT.ngayhethan = "Fecha de Expiración";
		MyTT.vucong = "Bailarín";
		MyTT.lamvuon = "Jardinero";
		MyTT.bancomuonxoa = "Quieres remover";
		MyTT.rakhoidanhsach = "Salga de tu lista";
		MyTT.kocodotrongruong = "Su inventario está vacío!";
		MyTT.topserver = "Lista Top Servidor";
		MyTT.moivaophongnhay = " te invitó a la sala de baile!";
		MyTT.boy = "Chico";
		MyTT.girl = "Chica";
		MyTT.tuychinhphimbam = " Mueva el botón a la posición deseada de la pantalla";
		MyTT.capdomokhoa = "Abrir: Nivel de Granja";
		MyTT.MuonMoiBanVeNha = " te invitó a mi casa!";
		MyTT.DaVeNhaBan = " Vino a tu casa, ¿quieres volver a casa ";
		MyTT.KoTheVaoNhaCua = "No puedo ir a la casa de ";
		MyTT.BanMuonThoatGame = "Quieres salir?";
		MyTT.SaiMatKhauVuiLongDangNhapLai = "Falta contraseña, reinicie sesión por favor!";
		MyTT.BanMuonTangQua = "¿Quieres regalar?";
		MyTT.cho = "dar";
		MyTT.tangquacho = "Relagar para ";
		MyTT.thanhcong = "con éxito";
		MyTT.tangchoban = "te regalo";
		MyTT.tangcho = "regalar para ";
		MyTT.bankodutien = "No tienes suficiente de dinero";
		MyTT.thoihan = "Duración";
		MyTT.giatri_donvi = "Valor/unidad";
		MyTT.dangketnoifb = "Está conectando con Facebook";
		MyTT.sudungtaikhoan = "Use cuenta";
		MyTT.dangsudungtk = "Estás usando cuenta";
		MyTT.maphong = "Código de habitación ";
		MyTT.KhoangCach = "Espacio ";
		MyTT.DiaChi = "Dirección";
		MyTT.KoXacDinh = "No se determina";
		MyTT.NapLuongTheCao = "Cargar número de tarjeta";
		MyTT.seri = "Número de serie";
		MyTT.mathe = "Código de tarjeta";
		MyTT.BanMuonCapNhatduLieu = "¿Quieres descargar datos deficientes para bailar nueva canción ahora?.Use wifi con más velocidad y para impedir el coste de 3G";
		MyTT.BanMuonKhoiKhoiDongLai = "Estos datos se descarga, reinicia para actualizar datos nuevos?";
		MyTT.tongDungLuongDuLieu = "Total datos escenciales son";
		MyTT.bandamua = "Lo has comprado";
		MyTT.tongdiem = "Total punto";
		MyTT.diemtim = "Punto de Corazón";
		MyTT.bancomuonmohopqua = "Quieres abrir el regalo";
		MyTT.voisoluong = "con cantidad";
		MyTT.mo = "Abrir";
		MyTT.danhsachnv = "Lista de Tarea";
		MyTT.nhannv = "Aceptar Tarea";
		MyTT.huynv = "Cancelar Tarea";
		MyTT.nhanqua = "Aceptar reglo";
		MyTT.bancomuonhuynv = "Quieres cancelar tarea ";
		MyTT.chonbannhay = "Elija pareja de baile!";
		MyTT.bandanhannv = "Has aceptado tarea";
		MyTT.BanMuonTaiBaiHat = "Quieres descargar la canción";
		MyTT.DungLuong = " Capacidad ";
		MyTT.DangTaiNhacXinChoTrongGiayLat = " Están descargando, espérate por favor!";
		MyTT.TaiDuLieu = "Get data";
		MyTT.KoThayPhanHoiTuMayChu = "No recibe la respuesta del servidor. ¿Quieres volver a conectar?";
		MyTT.DangLayThongTin = "Están obtenido información. Espérate por favor!";
		MyTT.BanMuonDungTaiDuLieu = "¿Quieres dejar de descargar datos?";
		MyTT.stop = "Dejar";
		MyTT.DangKetNoiLai = "Están volvido a conectar! Aproba acceso a la red, por favor, si no inicia sesión.";
		MyTT.yeucauthatbai = "Error de solicitud !";
		MyTT.DaGuiyeuCauKetBan = "Solicitud de amistad enviada!";
		MyTT.DaGuiXinDenThamNha = "Solicitud de visitar casa enviada";
		MyTT.DaGuiMoiDenThamNha = "Solicitud de invitar a casa enviada";
		MyTT.BanMuonBan = "Quieres venderlo";
		MyTT.BanMuonXemLaiHuongDanNhay = "¿Quieres volver a ver la instrucción de baile ?";
		MyTT.BanMuonBoQuaHuongDanNhay = "Quieres omitir la instrucción de baile ?";
		MyTT.ketbanvachat = "Solicitud de amistad enviada, quieres charlar con";
		MyTT.TimBan = "Buscar amigo";
		MyTT.hinhthucdangnhapixdelio = "Ha cambiado de iniciar sesión la cuenta de Ixdelio.";
		MyTT.hinhthucdangnhapfacebook = " Ha cambiado de iniciar sesión la cuenta de Facebook";
		MyTT.BanMuonDungHoatDongHienTai = "¿Quieres dejar de actividad actual?";
		MyTT.KhongConChoTrong = "No hay espacio";
		MyTT.chung = "En común";
		MyTT.chat = "Charlar";
		MyTT.guibuzzdenban = "Enviar zumbido a ti";
		MyTT.DiChuyenDenPhongMuonSOnHoacLatGach = "Ha movido bote de pintura a habitación de cambiar pared !";
		MyTT.yes = "Sí";
		MyTT.no = "No";
		MyTT.cancel = "cancela";
		MyTT.selectt = "elije";
		MyTT.invite = "invita";
		MyTT.phong = "habitación";
		// OK holds a word here rather than the "OK" the other tables use, so a button labelled
		// from OK changes wording with this table.
		MyTT.OK = "vale";
		MyTT.pleaseWait = "espérate por favor";
		MyTT.login = "iniciar sesión";
		MyTT.register = "registrar";
		MyTT.buy = "compra";
		MyTT.chuaNhapDuThongTin = "Ya no entras suficiente información";
		MyTT.chuacapnhathinhanh = "Ya no actualizas imágen!";
		MyTT.reporthinhanhxau = "¿Quieres reportar imágen ilegal?";
		// Replaces the restart prompt from changeLange when this table loads. changeLange itself
		// sets English text on the world server, where this table is used.
		MyTT.KhoiDongLaiDeDoiNgonNgu = "Quieres volver a comenzar para actualizar idioma?";
		MyTT.Bat = "Encender";
		MyTT.Tat = "Apagar";
		MyTT.KiemTraMuaHangTrongStore = "Están aprobando la transacción. Espérate por favor!";
		MyTT.MuaHangThanhCong = "Comprar con éxito!";
		MyTT.MuaHangThatBai = "Error de Compra. Tenga contacto con Admin para aprobar transacción!";
		MyTT.BamVaoQuangCaoDeNhanKimCuong = "Haz clic al anuncio en la pantalla para recibir diamante gratis";
		MyTT.BanMuonHuyNhiemVu = "Quieres cancelar tarea?";
		MyTT.MatKetNoi = "Error de conexión. Haz clic Vale para volver a conectar";
		MyTT.nhapkodung = "Información ilegal!";
		MyTT.thongtin = "información";
		MyTT.nangcapthanhcong = "mejoramiento con éxito!";
		MyTT.gioihankytu160 = "Máximo de 160 caracteres";
		MyTT.SoanTinNhan = "Escribe mensaje";
		MyTT.GuiDen = " Envia a ";
		MyTT.EmailSDT = "Número de teléfono o correo";
		MyTT.TaiKhoanSeKoDcBaoMat = "Tu cuenta no se garantiza si no tienes informacion de número de teléfono o correo!";
		MyTT.BanMuonDangKyTk = "¿Quieres registrar la cuenta? ";
		MyTT.BanMuonXoaFileLuuNay = "Quieres borrar este archivio guardado?";
		MyTT.DaLuuVanNhay = "Guardado";
		MyTT.ChoiMoi = "jugar nueva";
		MyTT.ChoiNhanh = "jugar rápido";
		MyTT.BanMuonTaoNhanVatMoi = "¿Quieres crear nueva personaje? (Personaje actual va a ser borrado si no hay conexión con cuenta de Facebook o Ixdelio?";
		MyTT.createClan = "crea FAM";
		MyTT.joinClan = "participa FAM";
		MyTT.listClan = "lista FAM";
		MyTT.clanName = "nombre FAM";
		MyTT.chuClan = "jefe FAM";
		MyTT.thanhvien = "miembro";
		MyTT.thongbaoclan = "notificación FAM";
		MyTT.lvClan = "nivel";
		MyTT.myClan = "Mi FAM";
		MyTT.rankClan = "Rango FAM";
		MyTT.searchClan = "Buscar FAM";
		MyTT.gem = "gema";
		MyTT.Gem = "Gema";
		MyTT.nhiemvu = "Tarea";
		MyTT.cuahang = "Tienda";
		MyTT.quanly = "gestión";
		MyTT.phoClan = "vice-AM";
		MyTT.donggop = "Contribuir";
		MyTT.chuataoclan = "Ya no participa en FAM";
		MyTT.chuacodulieu = "ya no hay datos";
		MyTT.roiclan = "salir de FAM";
		MyTT.bancomuonroiclan = "Quieres salir de FAM";
		MyTT.bancomuonhuyclan = "Quieres cancelar FAM";
		MyTT.admin = "Admin";
		MyTT.fam = "FAM";
		MyTT.thamnhaban = "Visita tu amigo";
		MyTT.nhamau = "Casa modelo";
		MyTT.huyclan = "cancelar FAM";
		MyTT.kotimthay = "no busca";
		MyTT.BanMuonXemQuangCao = "¿Quieres ver vídeo de anuncio?";
		MyTT.XinChoGiayLatDeTaiQC = "Está descargando vídeo, espérate por favor!";
		MyTT.HienTaiKoCoQC = "Ahora no hay vídeo, vuelva a verlo otra vez";
		MyTT.tong = "Total";
		MyTT.trove = "Volver";
		MyTT.lichsuhonnhan = "Historia de matrimonio";
		MyTT.Ngay = "día";
		MyTT.Thang = "mes";
		MyTT.Nam = "año";
		MyTT.Sansang = "está  listo";
		MyTT.DangGhiAm = "está grabando’";
		MyTT.DaGhiAm = "Grabado!";
		MyTT.Chatvoice = "voz de charlar!";
		MyTT.dangphat = "está descargando";
		MyTT.doNotSelectImage = "No eliges imágen!";
		MyTT.cap = " emitir";
		MyTT.cmnd = "Documento de identidad";
		MyTT.NoiCap = "lugar de emitir";
		MyTT.LayThongTinViTriBiLoi = "Obtener información de lugar error!";
		MyTT.VuiLongBatDinhVi = "Encende Posicionamiento para localizar";
		MyTT.KhoangCachDenDich = "Distancia al destino ";
		MyTT.DeDTNamNgang = " Coloque el teléfono horizontalmente para colocarlo más exacto";
		MyTT.ThietBiKoHoTroLaBan = "Tu herramienta no se apoya la brújula!";
		MyTT.KoDuDungLuongBoNho = "No hay suficiente de memoria para descargar datos!. Borra algunos datos de herramiento y vuelva a comenzar juego";
		MyTT.BanMuonSuDung = " ¿Quieres usar?";
		MyTT.BanNhanDuoc = "Ha recibido ";
		MyTT.KoCoVatPhamBatPet = "no tienes artículos para obtener mascota, vaya a la tienda de mascota para comprarla";
		MyTT.BanMuonChoThuAn = "¿Quieres dar comida a la mascota? ";
		MyTT.BanKoCoThucAnChoPet = " No tienes comida a la mascota, vaya a la tienda de mascota para comprar comida";
		MyTT.TruongDuaPet = " Carreras de mascotas ";
		MyTT.ThoiGianDatCuoc = "Tiempo de hacer una apuesta ";
		MyTT.TongTienCuoc = "Total dinero de apuesta ";
		MyTT.BanMuonRoiTruongDua = "Quieres salir de Carreras de mascotas? ";
		MyTT.BanMuonHuyDatCuoc = "Quieres cancelar todo y volver a adivinar?";
		MyTT.ChonPetMuonDatCuoc = "Todavia no no elije mascosta adivinada!";
		MyTT.Win = "Gana ";
		MyTT.TyLe = "tarifa ";
		MyTT.PhongDo = "estilo ";
		MyTT.Suckhoe = "salud ";
		MyTT.DatCuoc = "adivina";
		MyTT.TienCuoc = "dinero de predicción ";
		MyTT.KetQua = "Resultado de carrera";
		MyTT.TienThang = "dinero victoria ";
		MyTT.TienThue = "impuesto ";
		MyTT.TienNhanDuoc = "dinero recibido ";
		MyTT.VanDuaTiepTheoSeDienRa = "Otra carrera va a ocurrir ";
		// Tutorial captions in capitals, set just before the help runs.
		MyTT.TIEPTHEO = "CONTINUA";
		MyTT.BOQUA = "OMITE";
		MyTT.BAMDETHOAT = "HAZ CLIC DE SALIR";
		// First tutorial run, help1 to help30, all assigned here.
		MyTT.help1 = "bienvenido a Avatar Musik";
		MyTT.help2 = " Ahora, voy a guiarte cómo bailar burbuja y básico 4K ";
		MyTT.help3 = "Esta es flecha, úselo para controlar personaje de bailar!";
		MyTT.help4 = "esta es tecla de bailar, debes completar estas teclas desde izquierda a derecha para terminar baile";
		MyTT.help5 = " Toque los claves de flecha que corresponden a las teclas de baile ";
		MyTT.help6 = " Este es barra de baile, debes completar series de teclas antes de mover a la zona de luz de baile";
		MyTT.help7 = "Esta es tecla de VALE. Toque esta tecala cuando mármol esté en la zona de baile";
		MyTT.help8 = "Sí";
		MyTT.help9 = "!Felicitaciones! terminaste un perfecto baile";
		MyTT.help10 = "Este es tecla Roja que es un baile inversa ";
		MyTT.help11 = "Cuando ves esta tecla Roja, debes tocar la tecla inversa que corresponden a la tecla roja"; 
		MyTT.help12 = "Deja que pruebes estas teclas de baile";
		MyTT.help13 = "Debes tocar estas teclas correspondientes para completarlas ";
		MyTT.help14 = "¡Déjanos esperar el mármol en esta barra de baile a la zona de luz de baile!";
		MyTT.help15 = "¡Toque VALE para empezar el baile!"; 
		MyTT.help16 = "¡Bien hecho, recuerda a tocar la tecla inversa cuando ves la tecla Roja!";
		MyTT.help17 = "Esta es tecla de modificación, puedes usar estas teclas para cambiar y mover posición";
		MyTT.help18 = " Mueve las teclas de flecha al sitio adecuado o puedes acercar o alejar";
		MyTT.help19 = "Cuando todo esté bien hecho, vuelva a tocar la tecla de modificacion para guardar el sitio de siguiente baile "; 
		MyTT.help20 = "Felicitaciones!, Has terminado el tutorial básico de Avatar Musik";
		MyTT.help21 = "Vamos a descubir otras funciones de Avatar Musik";
		MyTT.help22 = "Ahora, vamos a volver a completar todos los series de tecla"; 
		MyTT.help23 = "Vamos a esperar el mármol a la zona de luz en esta barra de baile y toque la tecla VALE";
		MyTT.help24 = "Perfectamente!, vamos al siguientes paso";
		MyTT.help25 = "Yeahh!"; 
		MyTT.help26 = "Yeahh!"; 
		MyTT.help27 = "WOW! Bien Hecho!";
		MyTT.help28 = "Vamos a terminar 3 series de tecla de baile"; 
		MyTT.help29 = "Buena suerte, diviértete!"; 
		MyTT.help30 = "Sí, Finalmente, llegamos al centro de baile, esta es la mejor parte de Avatar Musik ";

		// Second tutorial run, help50 to help71, followed by help72 to help75.
		MyTT.help50 = "Estilo de baile de Burbuja incluso 4 tipos: Tocar, Deslizar, Sostener, Ritmo de Burbuja";
		MyTT.help51 = "Primero, Voy a presentar Tipo de Tocar Burbuja, este es Tocar Burbuja "; 
		MyTT.help52 = "Espérate el círculo exterior que se contraiga igual al círculo de la burbuja y tóquela "; 
		MyTT.help53 = "El círculo exterior y el círculo de la burbuja más cercano, puedes conseguir más punto";
		MyTT.help54 = "Espérate el círculo exterior coincide con el círculo de la burbuja y tóquela ";
		MyTT.help55 = "Segunda, voy a presentar tipo de Deslizar Burbuja, este tipo contendrá una flecha a la dirección de deslizar ";
		MyTT.help56 = "Espérate el círculo exterior que se contraiga igual al círculo de la burbuja y luego haz una diapositiva hacia la dirección de la flecha"; 
		MyTT.help57 = "Recuerde deslizarlo rápido con una distancia igual al círculo exterior más grande";
		MyTT.help58 = "esta es Burbuja de Sostener, también espárate el círculo coincide con el círculo de la burbuja y sosténgala "; 
		MyTT.help59 = " cuando sostienes la burbuja, hay un nuevo círculo agrandará hasta que iguale el círculo exterior y puedes lanzar tu dedo "; 
		MyTT.help60 = "Recuerda tocar el momento  adecuado y no suelte tu dedo demasiado!";
		MyTT.help61 = " El último es Ritmo de Burbuja que es el tipo más importante para cacular los puntos de las burbujas anteriores, si pierdes estas burbujas perderás todos puntos"; 
		MyTT.help62 = " Cuanto más exactamente toque, más punto que obtendrá, presta atención esta burbuja"; 
		MyTT.help63 = "La manera de tocar esta burbuja es la misma con el tipo de burbuja táctil, espera hasta que el círculo exterior coincida con el círculo de la burbuja y toca, vamos a intentarlo ";
		MyTT.help64 = "Vamos a intentar estes series de burbuja con nivel PERFECTO";
		MyTT.help65 = "Espérate el momento adecuado para obtener todas las burbuja PERFECTO. Anímate!";
		MyTT.help66 = "Excelente! Sabes bailar el tipo de baile de Burbuja. Qué fácil!";
		MyTT.help67 = "Esto es los puntos combo, cuando tomas el punto PERFECTO continuo, este tipo de punto aumentará ";
		MyTT.help68 = "En caso de que se pierda un punto PERFECTO una vez,  este tipo de punto se reducirá a 0"; 
		MyTT.help69 = "Cuanto más combo puedas hacer, más punto que puedas conseguir, el número de estrellas mostrará la aumetacion del punto "; 
		MyTT.help70 = "Vamos a intentar PERFECT continuo para aumentar su combo y punto ";
		MyTT.help71 = "Ahora vamos a cambiar a estilo de baile 4K ";
		MyTT.help72 = string.Empty;
		MyTT.help73 = string.Empty;
		MyTT.help74 = string.Empty;
		MyTT.help75 = string.Empty;
		
		// Third tutorial run, help100 to help130, followed by the six helpIntro lines.
		MyTT.help100 = "Esta es tu casa, cuando inicias sesion a Avatar Musik, tu personaje va a aparecer aquí"; 
		MyTT.help101 = "Voy a guiarte las funciones básicas este juego ";
		MyTT.help102 = "Primero, voy a guiarte cómo mover en otras áreas en este juego"; 
		MyTT.help103 = "Para mover tu personaje, solo necesitas tocar a donde quieras moverte en la pantalla ";
		MyTT.help104 = " Se aparecerá una flecha azul y tu personaje se moverá a esa posición"; 
		MyTT.help105 = "Haz clic en cualquier sitio para mover tu personaje"; 
		MyTT.help106 = "Muy bien, puedes sostener y tirar de la pantalla para mirar otra vista alrededor de tu personaje."; 
		MyTT.help107 = "Para mover la cámara, utilice dos dedos y tire hacia arriba y hacia abajo en dos direcciones verticales inversas "; 
		MyTT.help108 = " Para cambiar la vista de la cámara en la posición más alta, use dos dedos y tire hacia arriba y hacia abajo con la misma dirección en la pantalla "; 
		MyTT.help109 = " Para acercar o alejar el zoom, use dos dedos y tire en dos direcciones horizontales hacia la izquierda y hacia la derecha "; 
		MyTT.help110 = " A continuación, vamos a averiguar cómo ir a otras áreas de este lugar";
		MyTT.help111 = "Cuando veas una flecha amarilla ascendente y descendente que es el lugar de poder ir a otra área "; 
		MyTT.help112 = "¡Vamos a tocar la flecha amarilla cerca de la puerta para salir de esta casa!";
		MyTT.help113 = "Aquí está tu jardín, puedes comprar artículos de decoración y plantar algunos árboles aquí"; 
		MyTT.help114 = "Vaya al delante y gira a la derecha, verás  una estación de autobús.";
		MyTT.help115 = "Hã đi theo hướng mũi tê mà vàg dưới châ tới trạm xe bus để ra thàh phố nhé Vaya a la flecha amarilla en la estación de autobuses para ir a la ciudad "; 
		MyTT.help116 = "Este es el mapa de ciudad que puedes ir a otras áreas desde aquí "; 
		MyTT.help117 = "Este es un área suburbana, puedes seleccionar este lugar si quieres ir a casa "; 
		MyTT.help118 = "Aquí está el parque, usted puede venir aquí para hacer amigos o jugar algunas actividades cuando tienes tiempo libre "; 
		MyTT.help119 = "Aquí está el aeropuerto, puedes ir a la playa y bailar desde aquí "; 
		MyTT.help120 = "Aquí está el Centro Comercial, puedes encontrar muchas ropas y accesorios desde aquí "; 
		MyTT.help121 = " Aquí está el Centro de Danza, puedes encontrar amigos, jugar al juego de baile aquí "; 
		MyTT.help122 = "Hay muchas áreas que están en construcción. Vamos a descubrir Avatar Musik "; 
		MyTT.help123 = "¡Ahora vamos al Centro de Danza, te mostraré un paso de baile básico ";
		MyTT.help124 = "Aquí está el Centro de Danza, puedes jugar algunas actividades, comprar ropa, tomar una taza de café o bailar con tus amigos aquí "; 
		MyTT.help125 = "Pase a la izquierda, verás la puerta de DANZA CLUB. ¡Vamos!"; 
		MyTT.help126 = "Aquí está el salón, puedes seleccionar una habitación, encontrar una habitación o crear una nueva sala para bailar "; 
		MyTT.help127 = "Haz clic en Crear habitación, ingrese tu nombre, seleccione el estilo de la sala de espera para crear una nueva habitación!"; 
		MyTT.help128 = " Aquí está la sala de espera, puede seleccionar canciones, pista de baile, modo de baile, nivel de baile antes de empezar a bailar "; 
		MyTT.help129 = "Haz clic el inicio para empezar a bailar";
		MyTT.help130 = "Cuando vayas a casa de la ciudad, si el tablero de anuncios en frente de la casa no es tu nombre, por favor, muévete a la izquierda a la flecha amarilla para ir a tu casa"; 
		
		MyTT.helpIntroShop = "esta es la  tienda de ropa que puedes comprar tipo de las ropas bonitas !";
		MyTT.helpIntroATM = "Este es el lugar de ATM que puedes llenar tarjeta para ir de compra"; 
		MyTT.helpIntroCafe = "Este es el lugar de café que puedes tomar café y hablar con tus amigos "; 
		MyTT.helpIntroChangeArea = "Esta es tabla de cambio de área que puedes cambiar a otra área para encontrar tus amigos; El signo rojo significa que están llenos y no se puede ir a esa área";
		MyTT.helpIntroArena = "Esta es la área de arena que muestra las competiciones muy atractivas!"; 
		MyTT.helpIntroHall = "Este es el lugar de conocer y hablar con las embajadoras. Puedes hablar con las embajadoras guapas";
		
		MyTT.ChoiGameAnhHuongDenSK = "Jugar más de 80 minutos que es hacer daño a la salud"; 
		MyTT.ThoiGianChoiConLai = "Tiempo restante";
		MyTT.BanDaChoiDuThoiGianHomNay = "Has jugado suficiente de tiempo ahora, debes relajarse y vas a jugar la próxima manaña";
		MyTT.waitTime = "tiempo de espera";
		MyTT.time = "tiempo";
		MyTT.opened = "Abierto"; 
		MyTT.send = "Enviar";
		MyTT.doYouWantOpenGift = "Quieres abrir el regalo?";
		MyTT.doYouWantOpenQuick = "Quieres abrirlo rápido?"; 
		MyTT.TuyChinhRiengTu = "Ajustes de Privacidad";
		MyTT.CaiDat = "Ajustes";
		MyTT.ChanTNnguoiLa = "Bloquear mensaje desde extraño Ajustes s";
		MyTT.ChanTNfam = " Bloquear mensaje desde FAM"; 
		MyTT.ChanKetBan = " Bloquear a invitar amigos";
		MyTT.ChanMoiVeNha = " Bloquear a invitar a casa";
		MyTT.DangDoi = "Tener hambre";
		MyTT.CoTheThuHoach = "Cosechar";
		MyTT.ThoiGianSong = "Vida";
		MyTT.KhoeManh = "Sano";
		MyTT.BiBenh = "Enfermo";
		MyTT.DuocBoiBo = "ser fomentado";
		MyTT.DangPhatTrien = "Desarrollando:";
		MyTT.ChoAn = "Alimentación: ";
		MyTT.ThuHoach = "Cosechar ";
		MyTT.BanCoMuonMoTrangChu = "Quieres abrir la página inicial para ver detalles?";
		MyTT.BanCoMuonMoFanPage = " Quieres abrir la página de FB para ver detalles?";
		MyTT.QuaySoMayMan = "Rueda de Suerte";
		MyTT.RuongDo = "Inventario";
		MyTT.KhoNongTrai = "Almacén";
		MyTT.BanPhaiDatLVFarm = "Para desbloquear esta función, necesitas Granja nv: ";
		MyTT.MayChuDangBaoTri = "Pausa de mantenimineto. Lo siento, los servidores están en mantenimiento. Inténtalo de nuevo pronto.";
		MyTT.trong = " en ";
		MyTT.DaChetViQuaGia = "Murió por que demasiado viejo";
		
		// The upgrade messages after KoThanhCong hold the same English text as the English table.
		MyTT.KoThanhCong = "¡Fracasado!";
		MyTT.NangCap = "Upgrade";
		MyTT.KoDuNguyenLieu = "Not enough raw materials!";
		MyTT.CoLoiXayRa = "An error has occurred! Please try again.";
		MyTT.Ghep = "Grafting";
		MyTT.ChuaChonDaNangCap = "You have not selected an stone to upgrade!";
		MyTT.ChuaChonItemNangCap = "You have not selected an item to upgrade!";
	}
	
	/// <summary>
	/// Returns the fixed folder prefix "hd/". It reads no state, so the result does not depend on
	/// language or server.
	/// </summary>
	public static string getPath()
	{
		return "hd/";
	}
	
	/// <summary>
	/// Language index for choosing resources. The world server always gets 1 whatever table is
	/// loaded, so players there share the index-1 resources whether the Vietnamese, English or
	/// Spanish table is active. Elsewhere the result is curLange as is, which is -1 before any
	/// language has been set.
	/// </summary>
	public static int getTypePathLange()
	{
		if (Canvas.isSVWorld)
		{
			return 1;
		}
		return MyTT.curLange;
	}
	
	/// <summary>
	/// Builds the "_L&lt;n&gt;_" part of a resource name with the same rules as getTypePathLange,
	/// plus one more: an index above 2 maps to 1. On the world server the result is always "_L1_".
	/// Elsewhere curLange 0 gives "_L0_" and 2 gives "_L2_".
	/// </summary>
	public static string getPathLange()
	{
		if (Canvas.isSVWorld)
		{
			// Adding an int to a string concatenates its digits, so "_L" + 1 + "_" is "_L1_", not
			// a numeric sum.
			return "_L" + 1 + "_";
		}
		// A value above 2 maps to the English resources, the same fallback init uses for an
		// out-of-range stored index.
		if (MyTT.curLange > 2)
		{
			return "_L" + 1 + "_";
		}
		return "_L" + MyTT.curLange + "_";
	}
}
