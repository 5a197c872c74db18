/*
 * Declares IWebBrowser2 as a managed COM import, so a hosted browser's automation object can be
 * called directly, together with the enums that QueryStatusWB and ExecWB take and return. A
 * ComImport interface with no InterfaceType attribute is treated as dual, so early-bound calls go
 * to vtable slots in declaration order. Members are grouped in inheritance order: IWebBrowser,
 * then IWebBrowserApp, then IWebBrowser2. Reordering, inserting or removing any member, accessors
 * included, shifts every later slot onto the wrong native method, while the DispId values serve
 * late-bound callers.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

[assembly: SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "TODO")]

namespace Selvivik.TellMeMore.ZoomBrowser
{
    /// <summary>
    /// The Guid ties this declaration to the native interface, and the flags mark it hidden, dual
    /// and automation-compatible.
    /// </summary>
    [ComImport, TypeLibType((System.Int16)((System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation))), Guid("D30C1661-CDAF-11d0-8A3E-00C04FC9E26E")]
    public interface IWebBrowser2
    {

        //IWebBrowser

        [DispId(100)]
        void GoBack();

        [DispId(101)]
        void GoForward();

        [DispId(102)]
        void GoHome();

        [DispId(103)]
        void GoSearch();

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Standard Win32 COM OLE type name.  Should keep name to stay Microsoft Compatible")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "Necessary for com object")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = "Necessary for com object")]
        [DispId(104)]
        void Navigate([In] Uri url, [In] ref Object flagse, [In] ref Object targetFrameName, [In] ref Object postData, [In] ref Object headers);

        [DispId(-550)]
        void Refresh();

        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "Necessary for com object")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = "Necessary for com object")]
        [DispId(105)]
        void Refresh2([In] ref Object level);

        [DispId(106)]
        void Stop();

        /// <summary>
        /// The four object properties from here on are marshaled as IDispatch, so the caller
        /// receives a COM object usable through late binding.
        /// </summary>
        [DispId(200)]
        Object Application
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(201)]
        Object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(202)]
        Object Container
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(203)]
        Object Document
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(204)]
        bool TopLevelContainer
        {
            get;
        }

        [DispId(205)]
        string Type
        {
            get;
        }


        /// <summary>
        /// Getter is declared before setter, and the same order is kept for Top, Width and Height,
        /// because each accessor takes its own slot.
        /// </summary>
        [DispId(206)]
        int Left
        {
            get;
            set;
        }

        [DispId(207)]
        int Top
        {
            get;
            set;
        }

        [DispId(208)]
        int Width
        {
            get;
            set;
        }

        [DispId(209)]
        int Height
        {
            get;
            set;
        }

        [DispId(210)]
        string LocationName
        {
            get;
        }

        [DispId(211)]
        Uri LocationUrl
        {
            get;
        }

        [DispId(212)]
        bool Busy
        {
            get;
        }

        //IWebBrowserApp

        [DispId(300)]
        void Quit();

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Standard Win32 COM OLE type name.  Should keep name to stay Microsoft Compatible")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "Necessary for com object")]
        [DispId(301)]
        void ClientToWindow(out int pcx, out int pcy);

        /// <summary>
        /// PutProperty and GetProperty form a pair that stores and reads a VARIANT under a string
        /// name.
        /// </summary>
        [DispId(302)]
        void PutProperty([In] string property, [In] Object vtValue);

        [DispId(303)]
        Object GetProperty([In] string property);

        /// <summary>
        /// DispId 0 makes Name the default member for late-bound callers.
        /// </summary>
        [DispId(0)]
        string Name
        {
            get;
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Standard Win32 COM OLE type name.  Should keep name to stay Microsoft Compatible")]
        [DispId(-515 /*DISPID.HWND */)]
        int Hwnd
        {
            get;
        }

        [DispId(400)]
        string FullName
        {
            get;
        }

        [DispId(401)]
        string Path
        {
            get;
        }

        [DispId(402)]
        Boolean Visible
        {
            get;
            set;
        }

        [DispId(403)]
        Boolean StatusBar
        {
            get;
            set;
        }

        [DispId(404)]
        string StatusText
        {
            get;
            set;
        }

        /// <summary>
        /// ToolBar is an int, unlike the Boolean StatusBar and MenuBar around it, and the type must
        /// stay as declared for the slot to marshal correctly.
        /// </summary>
        [DispId(405)]
        int ToolBar
        {
            get;
            set;
        }

        [DispId(406)]
        Boolean MenuBar
        {
            get;
            set;
        }

        [DispId(407)]
        Boolean FullScreen
        {
            get;
            set;
        }

        //IWebBrowser2


        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = "Necessary for com object")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "Necessary for com object")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Standard Win32 COM OLE type name.  Should keep name to stay Microsoft Compatible")]
        [DispId(500)]
        void Navigate2([In] ref Object url, [In] ref Object flagse, [In] ref Object targetFrameName, [In] ref Object postData, [In] ref Object headers);

        /// <summary>
        /// The answer is an OleCmdF bit combination for one OleCmdId; for example, Supported |
        /// Enabled comes back as 3.
        /// </summary>
        [DispId(501)]
        OleCmdF QueryStatusWB([In] OleCmdId cmdId);

        [DispId(502)]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = "Necessary for com object")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "Necessary for com object")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Standard Win32 COM OLE type name.  Should keep name to stay Microsoft Compatible")]
        void ExecWB([In] OleCmdId cmdId, [In] OleCmdExecOpt cmdexecopt, ref Object pvaIn, IntPtr pvaOut);

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Standard Win32 COM OLE type name.  Should keep name to stay Microsoft Compatible")]
        [DispId(503)]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = "Necessary for com object")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "Necessary for com object")]
        void ShowBrowserBar([In] ref Object pvaClsid, [In] ref Object pvarShow, [In] ref Object pvarSize);

        [DispId(-525)]
        WebBrowserReadyState ReadyState
        {
            get;
        }

        /// <summary>
        /// Each of these Boolean properties declares its getter before its setter for the same
        /// slot-order reason as Left.
        /// </summary>
        [DispId(550)]
        Boolean Offline
        {
            get;
            set;
        }

        [DispId(551)]
        Boolean Silent
        {
            get;
            set;
        }

        [DispId(552)]
        Boolean RegisterAsBrowser
        {
            get;
            set;
        }

        [DispId(553)]
        Boolean RegisterAsDropTarget
        {
            get;
            set;
        }

        [DispId(554)]
        Boolean TheaterMode
        {
            get;
            set;
        }

        [DispId(555)]
        Boolean AddressBar
        {
            get;
            set;
        }

        [DispId(556)]
        Boolean Resizable
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Values are consecutive command numbers rather than bit masks and are passed one at a time;
    /// OR-ing two yields another command, for example Open | New = 3 = Save.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1714:FlagsEnumsShouldHavePluralNames", Justification = "Standard Win32 COM OLE type name.  Should keep name to stay Microsoft Compatible")]
    [Flags]
    public enum OleCmdId
    {
        None = 0,
        Open = 1,
        New = 2,
        Save = 3,
        SaveAs = 4,
        SaveCopyAs = 5,
        Print = 6,
        PrintPreview = 7,
        PageSetup = 8,
        Spell = 9,
        Properties = 10,
        Cut = 11,
        Copy = 12,
        Paste = 13,
        PasteSpecial = 14,
        Undo = 15,
        Redo = 16,
        SelectAll = 17,
        ClearSelection = 18,
        Zoom = 19,
        GetZoomRange = 20,
        UpdateCommands = 21,
        Refresh = 22,
        Stop = 23,
        HideToolBars = 24,
        SetProgressMax = 25,
        SetProgressPos = 26,
        SetProgressText = 27,
        SetTitle = 28,
        SetDownloadState = 29,
        StopDownload = 30,
        OnToolBarActivated = 31,
        Find = 32,
        Delete = 33,
        HttpEquiv = 34,
        HttpEquivDone = 35,
        EnableInteraction = 36,
        OnUnload = 37,
        PropertyBag2 = 38,
        PreRefresh = 39,
        ShowScriptError = 40,
        ShowMessage = 41,
        ShowFind = 42,
        ShowPageSetup = 43,
        ShowPrint = 44,
        Close = 45,
        AllowUILessSaveAs = 46,
        DoNotDownloadCss = 47,
        UpdatePageStatus = 48,
        Print2 = 49,
        PrintPreview2 = 50,
        SetPrintTemplate = 51,
        GetPrintTemplate = 52,
        // Attention, il n'y a pas de 53 et 54
        PageActionBlocked = 55,
        PageActionUIQuery = 56,
        FocusViewControls = 57,
        FocusViewControlsQuery = 58,
        ShowPageActionMenu = 59,
        AddTravelEntry = 60,
        UpdateTravelEntry = 61,
        UpdateBackForwardState = 62,
        OpticalZoom = 63,
        OpticalGetZoomRange = 64,
        WindowStateChanged = 65
    }

    /// <summary>
    /// These are true bit flags in powers of two and are combined in a single QueryStatusWB result.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Standard Win32 COM OLE type name.  Should keep name to stay Microsoft Compatible")]
    [SuppressMessage("Microsoft.Naming", "CA1714:FlagsEnumsShouldHavePluralNames", Justification = "Standard Win32 COM OLE type name.  Should keep name to stay Microsoft Compatible")]
    [Flags]
    public enum OleCmdF
    {
        None = 0,
        Supported = 1,
        Enabled = 2,
        Latched = 4,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Standard Win32 COM OLE type name.  Should keep name to stay Microsoft Compatible")]
        Ninched = 8,
        Invisible = 16,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Standard Win32 COM OLE type name.  Should keep name to stay Microsoft Compatible")]
        DefHideOnCtxtMenu = 32
    }

    /// <summary>
    /// ShowHelp = 3 has the same bits as PromptUser | DoNotPromptUser, so HasFlag(PromptUser) is
    /// also true for ShowHelp; compare with == to tell the options apart.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1714:FlagsEnumsShouldHavePluralNames", Justification = "Standard Win32 COM OLE type name.  Should keep name to stay Microsoft Compatible")]
    [Flags]
    public enum OleCmdExecOpt
    {
        None = 0,
        PromptUser = 1,
        DoNotPromptUser = 2,
        ShowHelp = 3
    }

}
