/*
 * Declares integer enumerations and imported COM dispatch interfaces that managed code uses to
 * exchange values and calls with a COM object. Some enums are single choices numbered in sequence.
 * Others are bit flags that combine by bitwise OR and are split again with the mask members
 * declared beside them. The interfaces have no implementation here: the runtime builds the
 * wrappers and routes each call through IDispatch by its DispId. No type holds state or calls
 * another; they connect only through shared values, such as masks matching their flag bits and the
 * event interface matching the parameterless delegate at the end.
 */
namespace XtremeReportControl
{

    // XTPColorManagerColor
    [System.Runtime.InteropServices.GuidAttribute("45675D54-0E11-4AE3-AD8D-AD6D22403E31")]
    public enum XTPColorManagerColor
    {
        /// <summary>
        /// Values run 1 to 24 and then 26 to 28, so 25 has no member. Casting 25 yields an unnamed
        /// value, and Enum.IsDefined returns false for it.
        /// </summary>
        STDCOLOR_BACKGROUND = 1,
        STDCOLOR_ACTIVECAPTION = 2,
        STDCOLOR_INACTIVECAPTION = 3,
        STDCOLOR_MENU = 4,
        STDCOLOR_WINDOW = 5,
        STDCOLOR_WINDOWFRAME = 6,
        STDCOLOR_MENUTEXT = 7,
        STDCOLOR_WINDOWTEXT = 8,
        STDCOLOR_CAPTIONTEXT = 9,
        STDCOLOR_ACTIVEBORDER = 10,
        STDCOLOR_INACTIVEBORDER = 11,
        STDCOLOR_APPWORKSPACE = 12,
        STDCOLOR_HIGHLIGHT = 13,
        STDCOLOR_HIGHLIGHTTEXT = 14,
        STDCOLOR_BTNFACE = 15,
        STDCOLOR_BTNSHADOW = 16,
        STDCOLOR_GRAYTEXT = 17,
        STDCOLOR_BTNTEXT = 18,
        STDCOLOR_INACTIVECAPTIONTEXT = 19,
        STDCOLOR_BTNHIGHLIGHT = 20,
        STDCOLOR_3DDKSHADOW = 21,
        STDCOLOR_3DLIGHT = 22,
        STDCOLOR_INFOTEXT = 23,
        STDCOLOR_INFOBK = 24,
        STDCOLOR_HOTLIGHT = 26,
        STDCOLOR_GRADIENTACTIVECAPTION = 27,
        STDCOLOR_GRADIENTINACTIVECAPTION = 28,
        /// <summary>
        /// From here the values start at 30 and are not in declaration order: 36 and 37 come before
        /// 34 and 35, and 29 and 53 are skipped. Enum.GetValues returns them sorted by value, not
        /// in this order.
        /// </summary>
        XPCOLOR_TOOLBAR_FACE = 30,
        XPCOLOR_HIGHLIGHT = 31,
        XPCOLOR_HIGHLIGHT_BORDER = 32,
        XPCOLOR_HIGHLIGHT_PUSHED = 33,
        XPCOLOR_HIGHLIGHT_CHECKED = 36,
        XPCOLOR_HIGHLIGHT_CHECKED_BORDER = 37,
        XPCOLOR_ICONSHADDOW = 34,
        XPCOLOR_GRAYTEXT = 35,
        XPCOLOR_TOOLBAR_GRIPPER = 38,
        XPCOLOR_SEPARATOR = 39,
        XPCOLOR_DISABLED = 40,
        XPCOLOR_MENUBAR_FACE = 41,
        XPCOLOR_MENUBAR_EXPANDED = 42,
        XPCOLOR_MENUBAR_BORDER = 43,
        XPCOLOR_MENUBAR_TEXT = 44,
        XPCOLOR_HIGHLIGHT_TEXT = 45,
        XPCOLOR_TOOLBAR_TEXT = 46,
        XPCOLOR_PUSHED_TEXT = 47,
        XPCOLOR_TAB_INACTIVE_BACK = 48,
        XPCOLOR_TAB_INACTIVE_TEXT = 49,
        XPCOLOR_HIGHLIGHT_PUSHED_BORDER = 50,
        XPCOLOR_3DFACE = 51,
        XPCOLOR_3DSHADOW = 52,
        XPCOLOR_FRAME = 54,
        XPCOLOR_SPLITTER_FACE = 55,
        XPCOLOR_LABEL = 56,
        XPCOLOR_STATICFRAME = 57,
    }

    // XTPColumnAlignment
    [System.Runtime.InteropServices.GuidAttribute("4DBFC7D4-A6AC-46F6-A791-69522EC9F482")]
    public enum XTPColumnAlignment
    {
        /// <summary>
        /// Left is 0, so a bitwise AND cannot detect it. A value is left-aligned when neither the
        /// Center (1) nor the Right (2) bit is set.
        /// </summary>
        xtpAlignmentLeft = 0,
        xtpAlignmentCenter = 1,
        xtpAlignmentRight = 2,
        xtpAlignmentVCenter = 4,
        xtpAlignmentWordBreak = 16,
        /// <summary>
        /// TextMask (0xFF) keeps the text bits and IconMask (0x0FF00000) keeps the icon bits. For
        /// example, xtpAlignmentRight | xtpAlignmentIconRight is 2 + 4194304 = 4194306. ANDed with
        /// 255 that gives 2, and ANDed with 267386880 it gives 4194304.
        /// </summary>
        xtpAlignmentTextMask = 255,
        xtpAlignmentIconLeft = 1048576,
        xtpAlignmentIconCenter = 2097152,
        /// <summary>
        /// This name has the same value as xtpAlignmentIconCenter, so the two compare equal, and
        /// converting 2097152 back to a name may give either one.
        /// </summary>
        xtpColumnIconCenter = 2097152,
        xtpAlignmentIconRight = 4194304,
        xtpAlignmentIconTop = 16777216,
        xtpAlignmentIconVCenter = 33554432,
        xtpAlignmentIconBottom = 67108864,
        xtpAlignmentIconMask = 267386880,
    }

    // XTPColumnBestFitMode
    [System.Runtime.InteropServices.GuidAttribute("EC04F072-6D7A-4D2A-9099-FB757E033183")]
    public enum XTPColumnBestFitMode
    {
        /// <summary>
        /// A single choice rather than flags; only 0 and 1 are named.
        /// </summary>
        xtpBestFitModeVisibleData = 0,
        xtpBestFitModeAllData = 1,
    }

    // XTPCurrentSystemTheme
    [System.Runtime.InteropServices.GuidAttribute("12375D54-0E11-4AE3-AD8D-AD6D22403E31")]
    public enum XTPCurrentSystemTheme
    {
        /// <summary>
        /// Unknown is 0, so a default or unset field of this type reads as Unknown.
        /// </summary>
        xtpSystemThemeUnknown = 0,
        xtpSystemThemeBlue = 1,
        xtpSystemThemeOlive = 2,
        xtpSystemThemeSilver = 3,
        xtpSystemThemeRoyale = 4,
        xtpSystemThemeAero = 5,
        xtpSystemThemeAuto = 6,
    }

    // XTPGroupRowIconAlignment
    [System.Runtime.InteropServices.GuidAttribute("D7480ABE-A004-4619-A9E8-143079B8222F")]
    public enum XTPGroupRowIconAlignment
    {
        /// <summary>
        /// Horizontal placements use bits 1 to 8 and vertical ones use bits 256 to 2048, so one of
        /// each can be ORed: Right with VCenter is 8 + 512 = 520. No mask member is declared;
        /// ANDing with 0x0F or 0xF00 separates the two groups.
        /// </summary>
        xtpGroupRowIconUnknown = 0,
        xtpGroupRowIconLeft = 1,
        xtpGroupRowIconBeforeText = 2,
        xtpGroupRowIconAfterText = 4,
        xtpGroupRowIconRight = 8,
        xtpGroupRowIconVTop = 256,
        xtpGroupRowIconVCenter = 512,
        xtpGroupRowIconVCenterToText = 1024,
        xtpGroupRowIconVBottom = 2048,
    }

    // XTPImageState
    [System.Runtime.InteropServices.GuidAttribute("1333223A-5DA5-48E6-AA90-433DF9926E69")]
    public enum XTPImageState
    {
        /// <summary>
        /// Checked is 3, which equals Disabled | Hot. These states are therefore single choices,
        /// and ORing two of them yields another member rather than a combination.
        /// </summary>
        xtpImageNormal = 0,
        xtpImageDisabled = 1,
        xtpImageHot = 2,
        xtpImageChecked = 3,
        xtpImagePressed = 4,
    }

    // XTPReportBorderStyle
    [System.Runtime.InteropServices.GuidAttribute("23442344-A6AC-46F6-A791-69522EC9F482")]
    public enum XTPReportBorderStyle
    {
        /// <summary>
        /// Consecutive values 0 to 6; None is 0 and is also the default.
        /// </summary>
        xtpBorderNone = 0,
        xtpBorderFlat = 1,
        xtpBorderStaticEdge = 2,
        xtpBorderClientEdge = 3,
        xtpBorderFrame = 4,
        xtpBorderThemedFrame = 5,
        xtpBorderRaisedOuterBrush = 6,
    }

    // XTPReportColumnOrderChangedReason
    [System.Runtime.InteropServices.GuidAttribute("9524DBE2-2530-4906-A76B-92CDA229C2FB")]
    public enum XTPReportColumnOrderChangedReason
    {
        /// <summary>
        /// Bits 0 to 3 hold the order reason, read with xtpReportColumnOrderChangedMask (15). Bits
        /// 4 to 15 hold change flags, read with xtpReportColumnChangeMask (65520, 0xFFF0). For
        /// example, Moved | OrderChanged is 2048 + 1 = 2049: ANDed with 15 it gives 1, and ANDed
        /// with 65520 it gives 2048.
        /// </summary>
        xtpReportColumnChangeOther = 0,
        xtpReportColumnOrderChanged = 1,
        xtpReportColumnGroupOrderChanged = 2,
        xtpReportColumnOrderChangedMask = 15,
        /// <summary>
        /// Each member from 16 up is a separate bit, so one value can report several changes, such
        /// as Added | Shown = 16 + 512 = 528. ANDing that with 15 gives 0.
        /// </summary>
        xtpReportColumnAdded = 16,
        xtpReportColumnRemoved = 32,
        xtpReportColumnPropExchange = 64,
        xtpReportColumnCaptionChanged = 128,
        xtpReportColumnWidthChanged = 256,
        xtpReportColumnShown = 512,
        xtpReportColumnHidden = 1024,
        xtpReportColumnMoved = 2048,
        xtpReportColumnAddedToGroupby = 4096,
        xtpReportColumnRemovedFromGroupby = 8192,
        xtpReportColumnAddedToFieldChooser = 16384,
        xtpReportColumnRemovedFromFieldChooser = 32768,
        xtpReportColumnChangeMask = 65520,
    }

    // XTPReportColumnStyle
    [System.Runtime.InteropServices.GuidAttribute("222FC7D4-A6AC-46F6-A791-69522EC9F482")]
    public enum XTPReportColumnStyle
    {
        /// <summary>
        /// Consecutive values 0 to 4 that are alternatives, not bits; ORing Flat (1) with Explorer
        /// (2) gives Office2003 (3).
        /// </summary>
        xtpColumnShaded = 0,
        xtpColumnFlat = 1,
        xtpColumnExplorer = 2,
        xtpColumnOffice2003 = 3,
        xtpColumnOffice2007 = 4,
    }

    // XTPReportCustomDraw
    [System.Runtime.InteropServices.GuidAttribute("1234C7D4-A6AC-46F6-A791-69522EC9F482")]
    public enum XTPReportCustomDraw
    {
        /// <summary>
        /// Each member is a separate bit from 1 to 16, so several can be ORed into one value. A
        /// value of 0 has no name.
        /// </summary>
        xtpCustomDrawItem = 1,
        xtpCustomMeasureRow = 2,
        xtpCustomBeforeDrawRow = 4,
        xtpCustomDrawPreviewItem = 8,
        xtpCustomMeasurePreviewItem = 16,
    }

    // XTPReportDragDrop
    [System.Runtime.InteropServices.GuidAttribute("DFC4C7D4-A6AC-46F6-A791-69522EC9F482")]
    public enum XTPReportDragDrop
    {
        xtpReportAllowDrop = 1,
        xtpReportAllowDragCopy = 2,
        xtpReportAllowDragMove = 4,
        /// <summary>
        /// xtpReportAllowDrag (6) is DragCopy (2) | DragMove (4). Testing (v &amp; 6) == 6 requires
        /// both bits, while (v &amp; 6) != 0 accepts either one.
        /// </summary>
        xtpReportAllowDrag = 6,
    }

    // XTPReportEditStyle
    [System.Runtime.InteropServices.GuidAttribute("4D3447D4-A6AC-46F6-A791-69522EC9F482")]
    public enum XTPReportEditStyle
    {
        /// <summary>
        /// The members are listed out of value order, but each is a distinct bit (4, 64, 128, 8,
        /// 16, 8192, 2048), so any set of them combines by OR without collision.
        /// </summary>
        xtpEditStyleMultiline = 4,
        xtpEditStyleAutoVScroll = 64,
        xtpEditStyleAutoHScroll = 128,
        xtpEditStyleUppercase = 8,
        xtpEditStyleLowercase = 16,
        xtpEditStyleNumber = 8192,
        xtpEditStyleReadOnly = 2048,
    }

    // XTPReportElementRect
    [System.Runtime.InteropServices.GuidAttribute("D1E8FAE8-14A4-43FB-910D-1FD54C517D5C")]
    public enum XTPReportElementRect
    {
        /// <summary>
        /// Consecutive integers 0 to 7, not bits, so ORing two of them gives a third member:
        /// GroupByArea | HeaderArea is 1 | 2 = 3, HeaderRecordsArea... no, 3 is FooterArea.
        /// </summary>
        xtpReportElementRectReportArea = 0,
        xtpReportElementRectGroupByArea = 1,
        xtpReportElementRectHeaderArea = 2,
        xtpReportElementRectFooterArea = 3,
        xtpReportElementRectHeaderRecordsArea = 4,
        xtpReportElementRectFooterRecordsArea = 5,
        xtpReportElementRectHeaderRecordsDividerArea = 6,
        xtpReportElementRectFooterRecordsDividerArea = 7,
    }

    // XTPReportFilterMode
    [System.Runtime.InteropServices.GuidAttribute("53C17EE7-284A-4577-95D2-6A9052D92EDF")]
    public enum XTPReportFilterMode
    {
        /// <summary>
        /// Single choices 0 to 2; Simple is 0 and is the default.
        /// </summary>
        xtpReportFilterTreeSimple = 0,
        xtpReportFilterTreeByParentAndChildren = 1,
        xtpReportFilterTreeByEndChildrenOnly = 2,
    }

    // XTPReportFixedRowsDividerStyle
    [System.Runtime.InteropServices.GuidAttribute("BE883CDC-03CB-4CF4-B881-4B006AE835EC")]
    public enum XTPReportFixedRowsDividerStyle
    {
        /// <summary>
        /// None is 0 and the others are bits 1 to 8, so styles can be ORed. A check for None must
        /// compare with 0, because ANDing with 0 is always 0.
        /// </summary>
        xtpReportFixedRowsDividerNone = 0,
        xtpReportFixedRowsDividerThin = 1,
        xtpReportFixedRowsDividerBold = 2,
        xtpReportFixedRowsDividerShade = 4,
        xtpReportFixedRowsDividerOutlook = 8,
    }

    // XTPReportFreezeColsDividerStyle
    [System.Runtime.InteropServices.GuidAttribute("42E68523-C8D9-453B-B9E7-5D1F73FF12C6")]
    public enum XTPReportFreezeColsDividerStyle
    {
        /// <summary>
        /// No member is 0, so the default value and a value with no bits set both have no name. The
        /// five members are the bits 1 to 16.
        /// </summary>
        xtpReportFreezeColsDividerThin = 1,
        xtpReportFreezeColsDividerBold = 2,
        xtpReportFreezeColsDividerHeader = 4,
        xtpReportFreezeColsDividerShade = 8,
        xtpReportFreezeColsDividerShowAlways = 16,
    }

    // XTPReportGridStyle
    [System.Runtime.InteropServices.GuidAttribute("111FC7D4-A6AC-46F6-A791-69522EC9F482")]
    public enum XTPReportGridStyle
    {
        /// <summary>
        /// Consecutive values 0 to 4. The two aliases below add names but no values, so only five
        /// distinct values exist.
        /// </summary>
        xtpGridNoLines = 0,
        xtpGridSmallDots = 1,
        xtpGridLargeDots = 2,
        xtpGridDashes = 3,
        xtpGridSolid = 4,
        // The names the suite uses for xtpGridNoLines and xtpGridSolid.
        xtpReportGridNoLines = 0,
        xtpReportGridSolid = 4,
    }

    // XTPReportHitTestInfoCode
    [System.Runtime.InteropServices.GuidAttribute("454FC7D4-A6AC-46F6-A791-69522EC9F482")]
    public enum XTPReportHitTestInfoCode
    {
        /// <summary>
        /// Single codes 0 to 3 rather than bits; Unknown is 0 and is the default.
        /// </summary>
        xtpHitTestUnknown = 0,
        xtpHitTestHeader = 1,
        xtpHitTestGroupBox = 2,
        xtpHitTestReportArea = 3,
    }

    // XTPReportItemButtonState
    [System.Runtime.InteropServices.GuidAttribute("E33585DB-6F36-4AC4-900E-8A519038A20D")]
    public enum XTPReportItemButtonState
    {
        /// <summary>
        /// All is 0 and Normal to Disabled run 1 to 4. These are consecutive integers, not bits, so
        /// Pressed (3) equals Normal | Hot.
        /// </summary>
        xtpReportItemButtonStateAll = 0,
        xtpReportItemButtonStateNormal = 1,
        xtpReportItemButtonStateHot = 2,
        xtpReportItemButtonStatePressed = 3,
        xtpReportItemButtonStateDisabled = 4,
    }

    // XTPReportItemControlAlignment
    [System.Runtime.InteropServices.GuidAttribute("91104689-A2B6-4AC3-9DFC-CE7251141281")]
    public enum XTPReportItemControlAlignment
    {
        /// <summary>
        /// Single choices; Unknown is 0, Left is 1 and Right is 2.
        /// </summary>
        xtpReportItemControlUnknown = 0,
        xtpReportItemControlLeft = 1,
        xtpReportItemControlRight = 2,
    }

    // XTPReportItemControlType
    [System.Runtime.InteropServices.GuidAttribute("6D7F2DE0-EBFD-4364-8065-94BCAA2BDDA1")]
    public enum XTPReportItemControlType
    {
        /// <summary>
        /// Only two values are named: 0 for undefined and 1 for a button.
        /// </summary>
        xtpReportItemControlTypeUndefined = 0,
        xtpReportItemControlTypeButton = 1,
    }

    // XTPReportTextSearchParms
    [System.Runtime.InteropServices.GuidAttribute("C9FDB229-CB01-4D6A-95CB-CF76A8820245")]
    public enum XTPReportTextSearchParms
    {
        /// <summary>
        /// The bits 1, 2 and 4 combine by OR, so all three options together are 7. There is no zero
        /// member, so passing no options means passing an unnamed 0.
        /// </summary>
        xtpReportTextSearchExactPhrase = 1,
        xtpReportTextSearchMatchCase = 2,
        xtpReportTextSearchBackward = 4,
    }

    // XTPReportTreeStructureStyle
    [System.Runtime.InteropServices.GuidAttribute("777FC7D4-A6AC-46F6-A791-69522EC9F482")]
    public enum XTPReportTreeStructureStyle
    {
        /// <summary>
        /// Single choices 0 to 2; None is 0 and is the default.
        /// </summary>
        xtpTreeStructureNone = 0,
        xtpTreeStructureSolid = 1,
        xtpTreeStructureDots = 2,
    }

    // XTPReportWatermarkAlignment
    [System.Runtime.InteropServices.GuidAttribute("E08C1551-8EA6-4035-B2C7-1AF3E5E26E22")]
    public enum XTPReportWatermarkAlignment
    {
        xtpReportWatermarkUnknown = 0,
        xtpReportWatermarkLeft = 1,
        xtpReportWatermarkCenter = 2,
        xtpReportWatermarkRight = 4,
        /// <summary>
        /// Hmask (15) covers the horizontal bits 1, 2 and 4, and Vmask (240) covers the vertical
        /// bits 16, 32 and 64. The sizing bits from 256 up fall outside both masks. For example,
        /// Center | Bottom | Stretch is 2 + 64 + 256 = 322. ANDed with 15 that gives 2, and ANDed
        /// with 240 it gives 64.
        /// </summary>
        xtpReportWatermarkHmask = 15,
        xtpReportWatermarkTop = 16,
        xtpReportWatermarkVCenter = 32,
        xtpReportWatermarkBottom = 64,
        xtpReportWatermarkVmask = 240,
        xtpReportWatermarkStretch = 256,
        xtpReportWatermarkEnlargeOnly = 512,
        xtpReportWatermarkShrinkOnly = 1024,
        xtpReportWatermarkPreserveRatio = 2048,
    }

    // XTPToolTipIcon
    [System.Runtime.InteropServices.GuidAttribute("1348923A-5DA5-48E6-AA90-433DF9926E69")]
    public enum XTPToolTipIcon
    {
        /// <summary>
        /// Single choices 0 to 3; None is 0 and is the default.
        /// </summary>
        xtpToolTipIconNone = 0,
        xtpToolTipIconInfo = 1,
        xtpToolTipIconWarning = 2,
        xtpToolTipIconError = 3,
    }

    // XTPToolTipStyle
    [System.Runtime.InteropServices.GuidAttribute("1238923A-5DA5-48E6-AA90-433DF9926E69")]
    public enum XTPToolTipStyle
    {
        /// <summary>
        /// Single choices 0 to 7, not bits; Standard is 0 and is the default.
        /// </summary>
        xtpToolTipStandard = 0,
        xtpToolTipBalloon = 1,
        xtpToolTipOffice = 2,
        xtpToolTipRTF = 3,
        xtpToolTipLuna = 4,
        xtpToolTipOffice2007 = 5,
        xtpToolTipHTML = 6,
        xtpToolTipMarkup = 7,
    }

    // XTPVirtualRowFlags
    [System.Runtime.InteropServices.GuidAttribute("50D5D69E-B42D-4BA8-9DFF-F410AA1E3139")]
    public enum XTPVirtualRowFlags
    {
        /// <summary>
        /// HasChildren and LastChild are separate bits, so a row that is both has the value 3.
        /// Unknown is 0, meaning no bits are set.
        /// </summary>
        xtpVirtualRowUnknown = 0,
        xtpVirtualRowHasChildren = 1,
        xtpVirtualRowLastChild = 2,
    }

    /// <summary>
    /// The interface is imported from COM, so the runtime creates the wrapper and no class here
    /// implements it. TypeLibType 4096 is TypeLibTypeFlags.FDispatchable.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)(4096))]
    [System.Runtime.InteropServices.GuidAttribute("DB842686-AFC1-4157-B308-B6292CF40078")]
    public interface XtremePrintPreviewOptions
    {
        [System.Runtime.InteropServices.DispId(1)]
        string Title
        {
            // The getter and setter share DispId 1. IDispatch tells them apart by the property-get
            // or property-put invoke flag, not by the id.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1)]
            set;
        }
    }

    /// <summary>
    /// Read-only: each of the three properties declares only a getter, with DispIds 1 to 3.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)(4096))]
    [System.Runtime.InteropServices.GuidAttribute("D0CD337C-ED8F-4CE1-9E36-403876BEE557")]
    public interface XtremePrinterInfo
    {
        [System.Runtime.InteropServices.DispId(1)]
        string DeviceName
        {
            // Marshaling as BStr makes the runtime convert the returned BSTR into a managed string
            // and release the native one. The same applies to the two getters below.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        [System.Runtime.InteropServices.DispId(2)]
        string DriverName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        [System.Runtime.InteropServices.DispId(3)]
        string PortName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(3)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }

    /// <summary>
    /// TypeLibType 4112 is 4096 | 16, which is FDispatchable plus FHidden.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)(4112))]
    [System.Runtime.InteropServices.GuidAttribute("92A5A5D7-39A7-4D1E-868A-589E7EBF158C")]
    public interface _DFieldChooser
    {
        /// <summary>
        /// -552 is the standard OLE dispatch id for AboutBox, so the call is routed by that id
        /// rather than by the method name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(-552)]
        void AboutBox();
    }

    /// <summary>
    /// An event source interface: the COM object calls into a sink that exposes it, and its single
    /// member carries no arguments.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)(4096))]
    [System.Runtime.InteropServices.GuidAttribute("EC40185C-2BD3-4361-8F99-F105C289E03A")]
    public interface _DFieldChooserEvents
    {
        /// <summary>
        /// The COM object raises this event by invoking DispId 1 on the sink, so any sink must
        /// answer that id.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void SelectionChanged();
    }

    /// <summary>
    /// The delegate has the same empty signature as SelectionChanged, so a handler of this type
    /// fits that event. ComVisible(false) keeps the delegate hidden from COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DFieldChooserEvents_SelectionChangedEventHandler();
}
