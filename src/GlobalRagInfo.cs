/*
 * Holds the shared constants, enums and small helpers used to build item-trade and item-guide page
 * addresses and to work out character status bounds. Enum members carry Korean display labels
 * through the StringValue attribute, which StringEnum.GetStringValue reads back by reflection. The
 * GetStringValue extension and CheckServerIdFromServerName both build on that lookup.
 * RagClassInformation maps a job class, or a class tier, to a starting point pool and to status
 * and level bounds, using the level constants here and StatusInfomation. The two static band
 * tables are single mutable lists, so every caller sees the same instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public static class GlobalRagInfo
{
    /// <summary>
    /// It derives from Attribute, but the shown code only ever uses its static lookup method and
    /// never places it on a member.
    /// </summary>
    public class StringEnum : Attribute
    {
        /// <summary>
        /// Finds the enum field whose name is value.ToString() and returns the Value of the first
        /// StringValue attribute on it. It returns null when the field has no such attribute, as
        /// for every SearchType and StatusOperation member. Example: RagServerName.BAPHOMET
        /// resolves the field BAPHOMET and yields its label.
        /// </summary>
        public static string GetStringValue<T>(T value)
        {
            string output = null;
            // For an enum argument, GetType gives the enum type itself, so GetField searches the
            // members declared in that enum.
            Type type = value.GetType();
            StringValue[] attrs =
               type.GetField(value.ToString())
                   .GetCustomAttributes(typeof(StringValue), false) as StringValue[];
            // An empty array means the member has no label, and output stays null. If several
            // labels were present, only the first would be returned.
            if (attrs.Length > 0)
            {
                output = attrs[0].Value;
            }
            return output;
        }
    }

    /// <summary>
    /// Attaches one display string to an enum member. The value is fixed by the constructor, and
    /// there is no setter afterwards.
    /// </summary>
    public class StringValue : Attribute
    {
        private string _value;

        public StringValue(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// These are the tiers that RagClassInformation uses to choose a point pool and bounds. T2 and
    /// EX are separate tiers with their own rules, not variants of 2 or 3.
    /// </summary>
    public enum CLASS_DIMENTION_INFO { DIMENTION_0, DIMENTION_1, DIMENTION_2, DIMENTION_T2, DIMENTION_3, DIMENTION_EX, };

    /* http://ro.gnjoy.com/guide/runemidgarts/itemview.asp */
    public enum CLASS_INFO
    {
        // Class_4thJob :
        [StringValue("룬나이트")] CLASS_RUNE_KNIGHT = 4054,
        /// <summary>
        /// SetClassInfo compares these numeric values, not the declaration order. Reordering
        /// members changes nothing, but renumbering one changes which switch case it matches.
        /// </summary>
        [StringValue("로열가드")] CLASS_ROYAL_GUARD = 4066,
        [StringValue("워록")] CLASS_WARLOCK = 4055,
        [StringValue("소서러")] CLASS_SORCERER = 4067,
        [StringValue("미케닉")] CLASS_MECHANIC = 4058,
        [StringValue("제네릭")] CLASS_GENETICIST = 4071,
        [StringValue("아크비숍")] CLASS_ARCH_BISHOP = 4057,
        [StringValue("수라")] CLASS_SURA = 4070,
        [StringValue("길로틴크로스")] CLASS_GUILLOTINE_CROSS = 4059,
        [StringValue("쉐도우체이서")] CLASS_SHADOW_CHASER = 4072,
        [StringValue("레인저")] CLASS_RANGER = 4056,
        [StringValue("민스트럴")] CLASS_MAESTRO = 4068,
        [StringValue("원더러")] CLASS_WANDERER = 4069,
        [StringValue("카게로우")] CLASS_KAGEROU = 4211,
        [StringValue("오보로")] CLASS_OBORO = 4212,
        [StringValue("리벨리온")] CLASS_REVEL = 4215,
        [StringValue("소울리퍼")] CLASS_SOUL_REAPER = 4240,
        [StringValue("성제")] CLASS_STAR_GLADIATOR = 4239,
        /// <summary>
        /// This member and KAGEROU, OBORO, STAR_GLADIATOR and SOUL_REAPER form the EX group in
        /// SetClassInfo, which keeps a level floor of 99.
        /// </summary>
        [StringValue("슈퍼노비스(EX)")] CLASS_SUPER_NOVICE_EX = 4190,
        /// <summary>
        /// CLASS_SUMMONER has its own case label but shares the default branch of SetClassInfo:
        /// tier EX, with levels from 1.
        /// </summary>
        [StringValue("도람")] CLASS_SUMMONER = 4218,
        // Class_3rdJob :
        [StringValue("로드나이트")] CLASS_T2_LORD_KNIGHT = 4008,
        [StringValue("팔라딘")] CLASS_T2_PALADIN = 4015,
        [StringValue("하이위저드")] CLASS_T2_HIGH_WIZARD = 4010,
        [StringValue("프로페서")] CLASS_T2_PROFESSOR = 4017,
        [StringValue("화이트스미스")] CLASS_T2_WHITE_SMITH = 4011,
        [StringValue("크리에이터")] CLASS_T2_CREATOR = 4019,
        [StringValue("하이프리스트")] CLASS_T2_HIGH_PRIEST = 4009,
        [StringValue("챔피언")] CLASS_T2_CHAMPION = 4016,
        [StringValue("어쌔신크로스")] CLASS_T2_ASSASSIN_CROSS = 4013,
        [StringValue("스토커")] CLASS_T2_STALKER = 4018,
        [StringValue("스나이퍼")] CLASS_T2_SNIPER = 4012,
        [StringValue("클로운")] CLASS_T2_CROWN = 4020,
        [StringValue("집시")] CLASS_T2_GYPSY = 4021,
        // Class_2ndJob :
        [StringValue("나이트")] CLASS_2_KNIGHT = 7,
        [StringValue("크루세이더")] CLASS_2_CRUSADER = 14,
        [StringValue("위저드")] CLASS_2_WIZARD = 9,
        [StringValue("세이지")] CLASS_2_SAGE = 16,
        [StringValue("블랙스미스")] CLASS_2_BLACK_SMITH = 10,
        [StringValue("알케미스트")] CLASS_2_ALCHEMIST = 18,
        [StringValue("프리스트")] CLASS_2_PRIEST = 8,
        [StringValue("몽크")] CLASS_2_MONK = 15,
        [StringValue("어쌔신")] CLASS_2_ASSASSIN = 12,
        [StringValue("로그")] CLASS_2_ROGUE = 17,
        [StringValue("헌터")] CLASS_2_HUNTER = 11,
        [StringValue("바드")] CLASS_2_BARD = 19,
        [StringValue("댄서")] CLASS_2_DANCER = 20,
        /// <summary>
        /// These ids sit in the 4000 range, but SetClassInfo still groups them with the tier-2
        /// classes.
        /// </summary>
        [StringValue("권성")] CLASS_2_TAEKWON_MASTER = 4047,
        [StringValue("소울링커")] CLASS_2_SOUL_LINKER = 4049,
        // Class_1stJob :
        [StringValue("슈퍼노비스")] CLASS_1_SUPER_NOVICE = 23,
        [StringValue("검사")] CLASS_1_SWORDMAN = 1,
        [StringValue("법사")] CLASS_1_MAGICIAN = 2,
        [StringValue("상인")] CLASS_1_MERCHANT = 5,
        [StringValue("복사")] CLASS_1_ACOLYTE = 4,
        [StringValue("도둑")] CLASS_1_THIEF = 6,
        [StringValue("궁수")] CLASS_1_ARCHER = 3,
        /// <summary>
        /// This class is grouped with tier 1 despite its 4000-range id.
        /// </summary>
        [StringValue("태권")] CLASS_1_TAEKWON_KID = 4046,
        [StringValue("닌자")] CLASS_1_NINJA = 25,
        [StringValue("건슬링거")] CLASS_1_GUNSLINGER = 24,
        /// <summary>
        /// Zero is the default value of CLASS_INFO, so any RagClassInformation whose Class is never
        /// assigned reports CLASS_0_NOVICE.
        /// </summary>
        [StringValue("노비스")] CLASS_0_NOVICE = 0,
    };

    /* http://ro.gnjoy.com/itemDeal/itemDealList.asp, ro_server.sso_list */
    public enum RagServerName
    {
        /// <summary>
        /// ALL is what CheckServerIdFromServerName returns when no other server label is found in
        /// its input.
        /// </summary>
        [StringValue("전체")] ALL = 1,
        [StringValue("바포메트")] BAPHOMET = 129,
        [StringValue("이그드라실")] IGDRASIL = 229,
        [StringValue("다크로드")] DARKLOAD = 529,
    }

    public enum SearchType
    {
        /// <summary>
        /// These members carry no StringValue, so GetStringValue returns null for them.
        /// </summary>
        NONE = 0x00,
        REAL_TIME_SEARCH = 0x01,
        SYNCHRONIZATION_SEARCH = 0x02,
    };

    public enum StatusOperation
    {
        NONE = 0x00,
        STATUS_INCREASE = 0x01,
        STATUS_DECREASE = 0x02,
    };

    /// <summary>
    /// These are fixed base addresses. The query strings are built elsewhere from the
    /// parameter-name constants below.
    /// </summary>
    public const string MainUrlString = "http://ro.gnjoy.com/itemDeal/itemDealList.asp";
    public const string DealViewUrlString = "http://ro.gnjoy.com/itemDeal/itemDealView.asp";
    public const string DefaultImageUrl = @"http://imgc1.gnjoy.com/games/ro1/20130212_item_deal/itemDeal/images/no-img.gif";
    /// <summary>
    /// The address already ends in '?', so name=value pairs can be appended without another
    /// separator.
    /// </summary>
    public const string TradeHistoryPriceList = @"http://ro.gnjoy.com/itemDeal/itemPriceList.asp?"; //  [svrID=129&itemFullName=%C7%B7%B5%EE+%BD%C7%C5%C2]
    public const string TradeHistoryPirceExtendList = @"http://ro.gnjoy.com/itemDeal/itemPriceExtendList.asp?"; //  [mapID=2&ssi=40001&svrID=529&itemFullName=%C7%B7%B5%EE+%BD%C7%C5%C2]
    public const string TradeHistoryPriceExtendData = @"http://ro.gnjoy.com/itemDeal/itemPriceExtendDateList.asp";

    /// <summary>
    /// Each list address ends in a curpage= parameter, so the caller appends only the page number.
    /// </summary>
    public const string ItemWeaponUrlString = "http://ro.gnjoy.com/guide/runemidgarts/itemWeaponList.asp?ordername=Seq&ordertype=ASC&curpage=";
    public const string ItemDefenseUrlString = "http://ro.gnjoy.com/guide/runemidgarts/itemdefenselist.asp?ordername=Seq&ordertype=ASC&curpage=";
    public const string ItemClothUrlString = "http://ro.gnjoy.com/guide/runemidgarts/itemclotheslist.asp?ordername=Seq&ordertype=ASC&curpage=";
    public const string ItemShadowUrlString = "http://ro.gnjoy.com/guide/runemidgarts/itemshadowlist.asp?ordername=Seq&ordertype=ASC&curpage=";
    public const string ItemCardUrlString = "http://ro.gnjoy.com/guide/runemidgarts/itemcardlist.asp?ordername=Seq&ordertype=ASC&curpage=";
    public const string ItemConsumptionUrlString = "http://ro.gnjoy.com/guide/runemidgarts/itemspeciallist.asp?ordername=Seq&ordertype=ASC&curpage=";
    public const string ItemGeneralUrlString = "http://ro.gnjoy.com/guide/runemidgarts/itemeventlist.asp?ordername=Seq&ordertype=ASC&curpage=";
    public const string ItemSpecificInfo = "http://ro.gnjoy.com/guide/runemidgarts/itemview.asp?";

    /// <summary>
    /// These are query keys that pair with the base addresses above, for example svrID with a
    /// RagServerName value.
    /// </summary>
    public const string ServerIdString = "svrID";
    public const string ItemFullNameString = "itemFullName";
    public const string CurPageString = "curpage";
    public const string MapIdString = "mapID";
    public const string SsiString = "ssi";

    /// <summary>
    /// In SetClassInfo and SetClassDimentionInfo, tier 3 uses MAX_NORMAL_BASE_LEVEL as its level
    /// ceiling.
    /// </summary>
    public const int MAX_NORMAL_BASE_LEVEL = 200;
    public const int MAX_NORMAL_JOB_LEVEL = 70;

    /// <summary>
    /// Both base caps are 200 today, but tier EX reads only MAX_EXTEND_BASE_LEVEL, so the two tiers
    /// can diverge by changing one constant.
    /// </summary>
    public const int MAX_EXTEND_BASE_LEVEL = 200;
    public const int MAX_EXTEND_JOB_LEVEL = 60;

    /// <summary>
    /// The status ceiling applies to tiers 3 and EX. Tiers 0, 1, 2 and T2 stay capped at 99. It is
    /// an int constant that converts implicitly to the uint bound properties because it is
    /// non-negative.
    /// </summary>
    public const int MAX_STATUS_VALUE = 130;

    /// <summary>
    /// An inclusive range check. For example, 5.IsWithin(1, 5) and 1.IsWithin(1, 5) are true, while
    /// 0.IsWithin(1, 5) is false. If minimum exceeds maximum, no value can pass both tests, so the
    /// result is always false.
    /// </summary>
    public static bool IsWithin<T>(this T value, T minimum, T maximum) where T : System.IComparable<T>
    {
        if (value.CompareTo(minimum) < 0)
            return false;

        if (value.CompareTo(maximum) > 0)
            return false;

        return true;
    }

    /// <summary>
    /// Forwards to StringEnum.GetStringValue so an enum value can be labelled with
    /// value.GetStringValue(). The Enum constraint keeps this extension off non-enum types.
    /// </summary>
    public static string GetStringValue<T>(this T value) where T : System.Enum
    {
        return StringEnum.GetStringValue<T>(value);
    }

    /// <summary>
    /// Values are implicit, running from ALL = 0 to ETC = 7 in declaration order, so inserting a
    /// member shifts the numbers of those after it.
    /// </summary>
    public enum ITEM_TYPE
    {
        [StringValue("전체")] ALL,
        [StringValue("무기")] WEAPON,
        [StringValue("방어구")] DEFENSE,
        [StringValue("의상")] CLOTH,
        [StringValue("쉐도우")] SHADOW,
        [StringValue("카드")] CARD,
        [StringValue("소비")] CONSUMPTION,
        [StringValue("기타")] ETC,
    };

    public enum ITEM_CATEGORY_INFO
    {
        /* http://ro.gnjoy.com/guide/runemidgarts/itemclotheslist.asp */
        /* http://ro.gnjoy.com/itemDeal/itemDealView.asp */
        [StringValue("명칭")] NAME_INFO = 0x00,
        /// <summary>
        /// The explicit hex values run without gaps from NAME_INFO at 0x00 to PRICE_INFO at 0x0D.
        /// Each label is the text that GetStringValue returns for that member.
        /// </summary>
        [StringValue("분류")] CATEGORY_INFO = 0x01,
        [StringValue("슬롯 개수")] SLOT_INFO = 0x02,
        [StringValue("공격력")] ATTACK_INFO = 0x03,
        [StringValue("무기레벨")] ITEM_LEVEL_INFO = 0x04,
        [StringValue("착용레벨")] REQUIRE_LEVEL_INFO = 0x05,
        [StringValue("직업계열")] REQUIRE_CLASS_INFO = 0x06,
        [StringValue("무게")] WEIGHT_INFO = 0x07,
        [StringValue("세트아이템")] SET_ITEM_INFO = 0x08,
        [StringValue("드롭몬스터")] DROP_MONSTER_INFO = 0x09,
        [StringValue("방어력")] DEFENSE_INFO = 0x0A,
        [StringValue("접사")] AFFIX_INFO = 0x0B,
        [StringValue("위치")] POSITION_INFO = 0x0C,
        [StringValue("가격")] PRICE_INFO = 0x0D,
    };

    /// <summary>
    /// A plain holder with no constructor. A fresh instance has Server set to 0, which is not a
    /// declared RagServerName member because ALL is 1, and SearchOpType set to NONE.
    /// </summary>
    public class SearchInfo
    {
        public RagServerName Server { get; set; }
        public string SearchKeyword { get; set; }
        public SearchType SearchOpType { get; set; }
        public string SearchOption { get; set; }
    }

    /* http://gpk.gnjoy.com/seriescalc.asp?temp=ro&gl=2 */
    public class JobLevelStatusWeightInfo
    {
        /// <summary>
        /// ClassType is a plain int, so a CLASS_INFO value must be cast when it is stored here.
        /// </summary>
        public int ClassType { get; set; }
        public int BaseLevel { get; set; }
        public int statusStr { get; set; }
        public int statusAgi { get; set; }
        public int statusVit { get; set; }
        public int statusInt { get; set; }
        public int statusDex { get; set; }
        public int statusLuk { get; set; }
    }

    /// <summary>
    /// One inclusive band of levels and the point value assigned to that band. Instances fill
    /// DefaultStatusGainInfos.
    /// </summary>
    public class RagStatusPointInfo
    {
        public int MinLevelBoundary { get; set; }
        public int MaxLevelBoundary { get; set; }
        public int StatusPoint { get; set; }

        /// <summary>
        /// An all-zero band contains no positive level, so a default instance matches nothing in a
        /// level lookup.
        /// </summary>
        public RagStatusPointInfo()
        {
            this.MinLevelBoundary = 0;
            this.MaxLevelBoundary = 0;
            this.StatusPoint = 0;
        }

        /// <summary>
        /// The weight argument is stored as StatusPoint.
        /// </summary>
        public RagStatusPointInfo(int minLv, int maxLv, int weight)
        {
            this.MinLevelBoundary = minLv;
            this.MaxLevelBoundary = maxLv;
            this.StatusPoint = weight;
        }
    }

    /// <summary>
    /// One inclusive band of status values and its weight. The constructor parameters are named
    /// minLv and maxLv, but they fill the status bounds.
    /// </summary>
    public class RagStatusPointWeightInfo
    {
        public int MinStatusBoundary { get; set; }
        public int MaxStatusBoundary { get; set; }
        public int StatusPointWeight { get; set; }

        public RagStatusPointWeightInfo()
        {
            this.MinStatusBoundary = 0;
            this.MaxStatusBoundary = 0;
            this.StatusPointWeight = 0;
        }

        public RagStatusPointWeightInfo(int minLv, int maxLv, int weight)
        {
            this.MinStatusBoundary = minLv;
            this.MaxStatusBoundary = maxLv;
            this.StatusPointWeight = weight;
        }
    }

    /// <summary>
    /// Contiguous level bands from 1 to 199, with the point value rising by one per band. Bands are
    /// five levels wide up to 99, ten wide from 100 to 149, seven wide from 150 to 198, and 199
    /// stands alone. Example: level 57 falls in 55–59 and gives 14, and level 120 gives 25. Levels
    /// 0 and 200 match no band.
    /// </summary>
    public static List<RagStatusPointInfo> DefaultStatusGainInfos = new List<RagStatusPointInfo>()
    {
        new RagStatusPointInfo(1, 4, 3), new RagStatusPointInfo(5, 9, 4), new RagStatusPointInfo(10, 14, 5),
        new RagStatusPointInfo(15, 19, 6), new RagStatusPointInfo(20, 24, 7), new RagStatusPointInfo(25, 29, 8),
        new RagStatusPointInfo(30, 34, 9), new RagStatusPointInfo(35, 39, 10), new RagStatusPointInfo(40, 44, 11),
        new RagStatusPointInfo(45, 49, 12), new RagStatusPointInfo(50, 54, 13), new RagStatusPointInfo(55, 59, 14),
        new RagStatusPointInfo(60, 64, 15), new RagStatusPointInfo(65, 69, 16), new RagStatusPointInfo(70, 74, 17),
        new RagStatusPointInfo(75, 79, 18), new RagStatusPointInfo(80, 84, 19), new RagStatusPointInfo(85, 89, 20),
        new RagStatusPointInfo(90, 94, 21), new RagStatusPointInfo(95, 99, 22),
        new RagStatusPointInfo(100, 109, 23), new RagStatusPointInfo(110, 119, 24),
        new RagStatusPointInfo(120, 129, 25), new RagStatusPointInfo(130, 139, 26),
        new RagStatusPointInfo(140, 149, 27), new RagStatusPointInfo(150, 156, 28),
        new RagStatusPointInfo(157, 163, 29), new RagStatusPointInfo(164, 170, 30),
        new RagStatusPointInfo(171, 177, 31), new RagStatusPointInfo(178, 184, 32),
        new RagStatusPointInfo(185, 191, 33), new RagStatusPointInfo(192, 198, 34),
        new RagStatusPointInfo(199, 199, 35),
    };

    /// <summary>
    /// Contiguous status bands from 1 to 129. Weights go from 2 to 11 in steps of ten values (91–99
    /// is nine wide), then rise by 4 per five-wide band from 16 to 36. Example: status 103 lies in
    /// 100–104 and weighs 16. Values outside 1–129, including 130, match no entry.
    /// </summary>
    public static List<RagStatusPointWeightInfo> DefaultStatusWeightInfos = new List<RagStatusPointWeightInfo>()
    {
        new RagStatusPointWeightInfo(1, 10, 2),
        new RagStatusPointWeightInfo(11, 20, 3),
        new RagStatusPointWeightInfo(21, 30, 4),
        new RagStatusPointWeightInfo(31, 40, 5),
        new RagStatusPointWeightInfo(41, 50, 6),
        new RagStatusPointWeightInfo(51, 60, 7),
        new RagStatusPointWeightInfo(61, 70, 8),
        new RagStatusPointWeightInfo(71, 80, 9),
        new RagStatusPointWeightInfo(81, 90, 10),
        new RagStatusPointWeightInfo(91, 99, 11),
        new RagStatusPointWeightInfo(100, 104, 16),
        new RagStatusPointWeightInfo(105, 109, 20),
        new RagStatusPointWeightInfo(110, 114, 24),
        new RagStatusPointWeightInfo(115, 119, 28),
        new RagStatusPointWeightInfo(120, 124, 32),
        new RagStatusPointWeightInfo(125, 129, 36)
    };

    /// <summary>
    /// Describes one class, or one tier, with its starting pool and uint status and level bounds.
    /// The bounds are only as consistent as the last SetClassInfo or SetClassDimentionInfo call
    /// made them.
    /// </summary>
    public class RagClassInformation
    {
        public CLASS_INFO Class { get; set; }
        public CLASS_DIMENTION_INFO ClassDimention { get; set; }
        public uint InitialStatusPoint { get; set; }
        public uint MinStatusBoundary { get; set; }
        public uint MaxStatusBoundary { get; set; }
        public uint MinLevelBoundary { get; set; }
        public uint MaxLevelBoundary { get; set; }
        public bool isMan { get; set; }

        /// <summary>
        /// Gives tier-0 bounds and the base pool of 48. Class keeps its default of 0, which is
        /// CLASS_0_NOVICE.
        /// </summary>
        public RagClassInformation()
        {
            /* default */
            this.ClassDimention = CLASS_DIMENTION_INFO.DIMENTION_0;
            this.InitialStatusPoint = StatusInfomation.INITIAL_BASE_JOB_STATUS;
            this.MinStatusBoundary = 1;
            this.MaxStatusBoundary = 99;
            this.MinLevelBoundary = 1;
            this.MaxLevelBoundary = 99;
            this.isMan = true;
        }

        /// <summary>
        /// Every field is set through the class switch, and gender is fixed to true.
        /// </summary>
        public RagClassInformation(CLASS_INFO classInfo)
        {
            SetClassInfo(classInfo);
            SetGender(true);
        }

        /// <summary>
        /// Only the tier and its bounds are set. Class stays CLASS_0_NOVICE and isMan stays false,
        /// because SetGender is not called here.
        /// </summary>
        public RagClassInformation(CLASS_DIMENTION_INFO classDimentionInfo)
        {
            SetClassDimentionInfo(classDimentionInfo);
        }

        public void SetGender(bool isMan)
        {
            this.isMan = isMan;
        }

        /// <summary>
        /// Stores the class first, then its switch overwrites ClassDimention and all four bounds,
        /// so a later call fully replaces an earlier one. Every named member has an explicit case.
        /// A number matching none of them, for example (CLASS_INFO)99, reaches the default branch.
        /// </summary>
        public void SetClassInfo(CLASS_INFO classInfo)
        {
            this.Class = classInfo;

            switch (this.Class)
            {
                /* 4thJob :: Status  min(1) max(130) */
                /* 4thJob :: Level   min(99) max(200) */
                case CLASS_INFO.CLASS_RUNE_KNIGHT:
                case CLASS_INFO.CLASS_WARLOCK:
                case CLASS_INFO.CLASS_RANGER:
                case CLASS_INFO.CLASS_ARCH_BISHOP:
                case CLASS_INFO.CLASS_MECHANIC:
                case CLASS_INFO.CLASS_GUILLOTINE_CROSS:
                case CLASS_INFO.CLASS_ROYAL_GUARD:
                case CLASS_INFO.CLASS_SORCERER:
                case CLASS_INFO.CLASS_MAESTRO:
                case CLASS_INFO.CLASS_WANDERER:
                case CLASS_INFO.CLASS_SURA:
                case CLASS_INFO.CLASS_GENETICIST:
                case CLASS_INFO.CLASS_SHADOW_CHASER:
                case CLASS_INFO.CLASS_REVEL:
                    // Tier 3 pairs the transcendent pool of 100 with status up to 130 and levels
                    // from 99 to 200. For example, a CLASS_RUNE_KNIGHT gets MinLevelBoundary 99.
                    this.ClassDimention = CLASS_DIMENTION_INFO.DIMENTION_3;
                    this.InitialStatusPoint = StatusInfomation.INITIAL_TRANSCENDENCE_JOB_STATUS;
                    this.MinStatusBoundary = 1u;
                    this.MaxStatusBoundary = MAX_STATUS_VALUE;
                    this.MinLevelBoundary = 99u;
                    this.MaxLevelBoundary = MAX_NORMAL_BASE_LEVEL;
                    break;
                /* 4thJob :: Status  min(1) max(130) */
                /* 4thJob :: Level   min(99) max(200) */
                case CLASS_INFO.CLASS_SUPER_NOVICE_EX:
                case CLASS_INFO.CLASS_KAGEROU:
                case CLASS_INFO.CLASS_OBORO:
                case CLASS_INFO.CLASS_STAR_GLADIATOR:
                case CLASS_INFO.CLASS_SOUL_REAPER:
                    // These five share tier EX with the default branch but keep a level floor of
                    // 99. The floor is the only value that separates them from CLASS_SUMMONER.
                    this.ClassDimention = CLASS_DIMENTION_INFO.DIMENTION_EX;
                    this.InitialStatusPoint = StatusInfomation.INITIAL_BASE_JOB_STATUS;
                    this.MinStatusBoundary = 1u;
                    this.MaxStatusBoundary = MAX_STATUS_VALUE;
                    this.MinLevelBoundary = 99u;
                    this.MaxLevelBoundary = MAX_EXTEND_BASE_LEVEL;
                    break;
                case CLASS_INFO.CLASS_SUMMONER:
                /* defualt */
                default:
                    // A C# switch matches by label, not by position, so the cases written after
                    // this default branch are still reached for their own values.
                    this.ClassDimention = CLASS_DIMENTION_INFO.DIMENTION_EX;
                    this.InitialStatusPoint = StatusInfomation.INITIAL_BASE_JOB_STATUS;
                    this.MinStatusBoundary = 1u;
                    this.MaxStatusBoundary = MAX_STATUS_VALUE;
                    this.MinLevelBoundary = 1u;
                    this.MaxLevelBoundary = MAX_EXTEND_BASE_LEVEL;
                    break;
                /* 3rdJob :: Status  min(1) max(99) */
                /* 3rdJob :: Level   min(1) max(99) */
                case CLASS_INFO.CLASS_T2_LORD_KNIGHT:
                case CLASS_INFO.CLASS_T2_HIGH_PRIEST:
                case CLASS_INFO.CLASS_T2_HIGH_WIZARD:
                case CLASS_INFO.CLASS_T2_WHITE_SMITH:
                case CLASS_INFO.CLASS_T2_SNIPER:
                case CLASS_INFO.CLASS_T2_ASSASSIN_CROSS:
                case CLASS_INFO.CLASS_T2_PALADIN:
                case CLASS_INFO.CLASS_T2_CHAMPION:
                case CLASS_INFO.CLASS_T2_PROFESSOR:
                case CLASS_INFO.CLASS_T2_STALKER:
                case CLASS_INFO.CLASS_T2_CREATOR:
                case CLASS_INFO.CLASS_T2_CROWN:
                case CLASS_INFO.CLASS_T2_GYPSY:
                    // T2 keeps the 99 status and level caps of tiers 0 to 2 but starts from the
                    // pool of 100 instead of 48.
                    this.ClassDimention = CLASS_DIMENTION_INFO.DIMENTION_T2;
                    this.InitialStatusPoint = StatusInfomation.INITIAL_TRANSCENDENCE_JOB_STATUS;
                    this.MinStatusBoundary = 1u;
                    this.MaxStatusBoundary = 99u;
                    this.MinLevelBoundary = 1u;
                    this.MaxLevelBoundary = 99u;
                    break;
                /* 2ndJob :: Status  min(1) max(99) */
                /* 2ndJob :: Level   min(1) max(99) */
                case CLASS_INFO.CLASS_2_KNIGHT:
                case CLASS_INFO.CLASS_2_PRIEST:
                case CLASS_INFO.CLASS_2_WIZARD:
                case CLASS_INFO.CLASS_2_BLACK_SMITH:
                case CLASS_INFO.CLASS_2_HUNTER:
                case CLASS_INFO.CLASS_2_ASSASSIN:
                case CLASS_INFO.CLASS_2_CRUSADER:
                case CLASS_INFO.CLASS_2_MONK:
                case CLASS_INFO.CLASS_2_SAGE:
                case CLASS_INFO.CLASS_2_ROGUE:
                case CLASS_INFO.CLASS_2_ALCHEMIST:
                case CLASS_INFO.CLASS_2_BARD:
                case CLASS_INFO.CLASS_2_DANCER:
                case CLASS_INFO.CLASS_2_TAEKWON_MASTER:
                case CLASS_INFO.CLASS_2_SOUL_LINKER:
                    // Tiers 0, 1 and 2 differ only in the ClassDimention they record. Their pool
                    // and all four bounds are the same.
                    this.ClassDimention = CLASS_DIMENTION_INFO.DIMENTION_2;
                    this.InitialStatusPoint = StatusInfomation.INITIAL_BASE_JOB_STATUS;
                    this.MinStatusBoundary = 1u;
                    this.MaxStatusBoundary = 99u;
                    this.MinLevelBoundary = 1u;
                    this.MaxLevelBoundary = 99u;
                    break;
                /* 1stJob :: Status  min(1) max(99) */
                /* 1stJob :: Level   min(1) max(99) */
                case CLASS_INFO.CLASS_1_SUPER_NOVICE:
                case CLASS_INFO.CLASS_1_SWORDMAN:
                case CLASS_INFO.CLASS_1_MAGICIAN:
                case CLASS_INFO.CLASS_1_MERCHANT:
                case CLASS_INFO.CLASS_1_THIEF:
                case CLASS_INFO.CLASS_1_ACOLYTE:
                case CLASS_INFO.CLASS_1_ARCHER:
                case CLASS_INFO.CLASS_1_TAEKWON_KID:
                case CLASS_INFO.CLASS_1_NINJA:
                case CLASS_INFO.CLASS_1_GUNSLINGER:
                    this.ClassDimention = CLASS_DIMENTION_INFO.DIMENTION_1;
                    this.InitialStatusPoint = StatusInfomation.INITIAL_BASE_JOB_STATUS;
                    this.MinStatusBoundary = 1u;
                    this.MaxStatusBoundary = 99u;
                    this.MinLevelBoundary = 1u;
                    this.MaxLevelBoundary = 99u;
                    break;
                /* 0Job :: Status  min(1) max(99) */
                /* 0Job :: Level   min(1) max(99) */
                case CLASS_INFO.CLASS_0_NOVICE:
                    this.ClassDimention = CLASS_DIMENTION_INFO.DIMENTION_0;
                    this.InitialStatusPoint = StatusInfomation.INITIAL_BASE_JOB_STATUS;
                    this.MinStatusBoundary = 1u;
                    this.MaxStatusBoundary = 99u;
                    this.MinLevelBoundary = 1u;
                    this.MaxLevelBoundary = 99u;
                    break;
            }
        }

        /// <summary>
        /// Leaves Class and isMan untouched and sets only the tier and its bounds. The values match
        /// SetClassInfo for each tier, except that EX always gets a level floor of 1, as in the
        /// default branch there, never 99.
        /// </summary>
        public void SetClassDimentionInfo(CLASS_DIMENTION_INFO classDimentionInfo)
        {
            this.ClassDimention = classDimentionInfo;

            switch (classDimentionInfo)
            {
                case CLASS_DIMENTION_INFO.DIMENTION_0:
                case CLASS_DIMENTION_INFO.DIMENTION_1:
                case CLASS_DIMENTION_INFO.DIMENTION_2:
                    this.InitialStatusPoint = StatusInfomation.INITIAL_BASE_JOB_STATUS;
                    this.MinStatusBoundary = 1u;
                    this.MaxStatusBoundary = 99u;
                    this.MinLevelBoundary = 1u;
                    this.MaxLevelBoundary = 99u;
                    break;
                case CLASS_DIMENTION_INFO.DIMENTION_T2:
                    this.InitialStatusPoint = StatusInfomation.INITIAL_TRANSCENDENCE_JOB_STATUS;
                    this.MinStatusBoundary = 1u;
                    this.MaxStatusBoundary = 99u;
                    this.MinLevelBoundary = 1u;
                    this.MaxLevelBoundary = 99u;
                    break;
                case CLASS_DIMENTION_INFO.DIMENTION_3:
                    this.InitialStatusPoint = StatusInfomation.INITIAL_TRANSCENDENCE_JOB_STATUS;
                    this.MinStatusBoundary = 1u;
                    this.MaxStatusBoundary = MAX_STATUS_VALUE;
                    this.MinLevelBoundary = 99u;
                    this.MaxLevelBoundary = MAX_NORMAL_BASE_LEVEL;
                    break;
                // A tier given directly as EX cannot express the 99 level floor that SetClassInfo
                // gives classes such as CLASS_KAGEROU.
                case CLASS_DIMENTION_INFO.DIMENTION_EX:
                    this.InitialStatusPoint = StatusInfomation.INITIAL_BASE_JOB_STATUS;
                    this.MinStatusBoundary = 1u;
                    this.MaxStatusBoundary = MAX_STATUS_VALUE;
                    this.MinLevelBoundary = 1u;
                    this.MaxLevelBoundary = MAX_EXTEND_BASE_LEVEL;
                    break;
            }
        }
    }

    /// <summary>
    /// Starting pools of 48, 100 and 152 points, as int constants that convert implicitly to uint
    /// when they are assigned to InitialStatusPoint.
    /// </summary>
    public static class StatusInfomation
    {
        public const int INITIAL_BASE_JOB_STATUS = 48;
        public const int INITIAL_TRANSCENDENCE_JOB_STATUS = 100;
        public const int INITIAL_THIRD_JOB_STATUS = 152;
    }

    /// <summary>
    /// Looks for each server label as a substring, in the fixed order BAPHOMET, IGDRASIL, DARKLOAD.
    /// The first match wins, and text around the label does not matter. String.Contains is ordinal,
    /// so the label must appear exactly as stored. When none matches, the method falls back to ALL.
    /// </summary>
    public static RagServerName CheckServerIdFromServerName(string strServerName)
    {
        if (strServerName.Contains(StringEnum.GetStringValue<RagServerName>(RagServerName.BAPHOMET)))
            return RagServerName.BAPHOMET;
        if (strServerName.Contains(StringEnum.GetStringValue<RagServerName>(RagServerName.IGDRASIL)))
            return RagServerName.IGDRASIL;
        if (strServerName.Contains(StringEnum.GetStringValue<RagServerName>(RagServerName.DARKLOAD)))
            return RagServerName.DARKLOAD;

        return RagServerName.ALL;
    }

    /// <summary>
    /// Replaces each tag and each literal &amp;nbsp; with a newline instead of deleting it. For
    /// example, "&lt;b&gt;a&lt;/b&gt;&amp;nbsp;b" becomes a, two newlines, then b. Other entities
    /// are left as they are. Null or empty input returns String.Empty.
    /// </summary>
    public static string StripHTML(string html)
    {
        if (!String.IsNullOrEmpty(html))
            return System.Text.RegularExpressions.Regex.Replace(html, @"<[^>]+>|&nbsp;", Environment.NewLine);
        return String.Empty;
    }

    /// <summary>
    /// Returns true when the text has no character outside ASCII 0 to 9. For example, "123" is
    /// true, while "-5" and "1.5" are false. An empty string contains no offending character, so it
    /// also returns true. A new Regex is built on every call.
    /// </summary>
    public static bool IsNumeric(string source)
    {
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
        return !regex.IsMatch(source);
    }
}
