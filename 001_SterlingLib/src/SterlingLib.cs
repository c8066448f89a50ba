/*
 * Declares the .NET side of a COM event contract for a trading library. It has four event
 * interfaces whose methods the COM source calls by dispatch ID, one delegate per event method with
 * the same parameter list, and the data structs those events carry. Each struct is passed by
 * reference and its strings travel as BSTRs, so field order, field types and packing fix the
 * native memory layout and must stay exactly as declared. Several events come in two forms: one
 * passes an interface object and one passes a struct by reference.
 */
namespace SterlingLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// Book event interface with a single callback. The Guid identifies the COM event interface, so
    /// it must not change, and DispId 1 is the number the caller dispatches on, not the method
    /// name.
    /// </summary>
    [Guid("9DB44389-EC8C-4DE9-BD52-843C33D67484"), InterfaceType((short) 2), ComImport, TypeLibType((short) 0x1000)]
    public interface _ISTIBookEvents
    {
        /// <summary>
        /// PreserveSig keeps the signature as declared instead of wrapping an HRESULT. The struct
        /// arrives by reference and [In] marks it as input only, so a handler should read it rather
        /// than edit it and expect the change to reach the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void OnSTIBookUpdate([In] ref structSTIBookUpdate structBookUpdate);
    }

    /// <summary>
    /// ComVisible(false) keeps this delegate out of what COM sees. Its parameter list matches
    /// OnSTIBookUpdate, so a handler takes the same ref struct unchanged.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTIBookEvents_OnSTIBookUpdateEventHandler([In] ref structSTIBookUpdate structBookUpdate);

    /// <summary>
    /// Order and trade events. DispIds 1 to 4 deliver interface objects and 5 to 8 deliver ref
    /// structs for the same four kinds of event: trade update, order update, reject and confirm.
    /// </summary>
    [TypeLibType((short) 0x1000), Guid("192B9F3E-DF39-41A5-95E0-0333B061CAB8"), ComImport, InterfaceType((short) 2)]
    public interface _ISTIEventsEvents
    {
        /// <summary>
        /// MarshalAs Interface hands the argument over as a COM interface pointer, wrapped as a
        /// runtime callable object rather than unpacked into a struct.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void OnSTITradeUpdateMsg([MarshalAs(UnmanagedType.Interface), In] STITradeUpdateMsg oSTITradeUpdateMsg);
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnSTIOrderUpdateMsg([MarshalAs(UnmanagedType.Interface), In] STIOrderUpdateMsg oSTIOrderUpdateMsg);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        void OnSTIOrderRejectMsg([In, MarshalAs(UnmanagedType.Interface)] STIOrderRejectMsg oSTIOrderRejectMsg);
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnSTIOrderConfirmMsg([MarshalAs(UnmanagedType.Interface), In] STIOrderConfirmMsg oSTIOrderConfirmMsg);
        /// <summary>
        /// From here the same four events arrive as value structs. The DispId is what a dispatch
        /// call is matched against, so renumbering one breaks delivery of that event.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
        void OnSTITradeUpdate([In] ref structSTITradeUpdate structTradeUpdate);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnSTIOrderUpdate([In] ref structSTIOrderUpdate structOrderUpdate);
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnSTIOrderReject([In] ref structSTIOrderReject structOrderReject);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        void OnSTIOrderConfirm([In] ref structSTIOrderConfirm structOrderConfirm);
    }

    /// <summary>
    /// One delegate per event method, each with the matching parameter list, so a handler has the
    /// same signature as the interface method it stands for.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTIEventsEvents_OnSTIOrderConfirmEventHandler([In] ref structSTIOrderConfirm structOrderConfirm);

    [ComVisible(false)]
    public delegate void _ISTIEventsEvents_OnSTIOrderConfirmMsgEventHandler([In, MarshalAs(UnmanagedType.Interface)] STIOrderConfirmMsg oSTIOrderConfirmMsg);

    [ComVisible(false)]
    public delegate void _ISTIEventsEvents_OnSTIOrderRejectEventHandler([In] ref structSTIOrderReject structOrderReject);

    [ComVisible(false)]
    public delegate void _ISTIEventsEvents_OnSTIOrderRejectMsgEventHandler([In, MarshalAs(UnmanagedType.Interface)] STIOrderRejectMsg oSTIOrderRejectMsg);

    [ComVisible(false)]
    public delegate void _ISTIEventsEvents_OnSTIOrderUpdateEventHandler([In] ref structSTIOrderUpdate structOrderUpdate);

    [ComVisible(false)]
    public delegate void _ISTIEventsEvents_OnSTIOrderUpdateMsgEventHandler([In, MarshalAs(UnmanagedType.Interface)] STIOrderUpdateMsg oSTIOrderUpdateMsg);

    [ComVisible(false)]
    public delegate void _ISTIEventsEvents_OnSTITradeUpdateEventHandler([In] ref structSTITradeUpdate structTradeUpdate);

    [ComVisible(false)]
    public delegate void _ISTIEventsEvents_OnSTITradeUpdateMsgEventHandler([In, MarshalAs(UnmanagedType.Interface)] STITradeUpdateMsg oSTITradeUpdateMsg);

    /// <summary>
    /// Position event interface with one callback, DispId 1, carrying structSTIPositionUpdate by
    /// reference.
    /// </summary>
    [TypeLibType((short) 0x1000), ComImport, Guid("52DA1024-3469-4260-9A71-E5ED514383B7"), InterfaceType((short) 2)]
    public interface _ISTIPositionEvents
    {
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OnSTIPositionUpdate([In] ref structSTIPositionUpdate structPositionUpdate);
    }

    [ComVisible(false)]
    public delegate void _ISTIPositionEvents_OnSTIPositionUpdateEventHandler([In] ref structSTIPositionUpdate structPositionUpdate);

    /// <summary>
    /// Quote events: DispId 1 for updates and 2 for snapshots. These two methods carry InternalCall
    /// without PreserveSig, unlike the methods of the other three interfaces.
    /// </summary>
    [TypeLibType((short) 0x1000), InterfaceType((short) 2), ComImport, Guid("7482011F-7414-460B-92A8-693F1FDB8C27")]
    public interface _ISTIQuoteEvents
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void OnSTIQuoteUpdate([In] ref structSTIQuoteUpdate structQuoteUpdate);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void OnSTIQuoteSnap([In] ref structSTIQuoteSnap structQuoteSnap);
    }

    [ComVisible(false)]
    public delegate void _ISTIQuoteEvents_OnSTIQuoteSnapEventHandler([In] ref structSTIQuoteSnap structQuoteSnap);

    [ComVisible(false)]
    public delegate void _ISTIQuoteEvents_OnSTIQuoteUpdateEventHandler([In] ref structSTIQuoteUpdate structQuoteUpdate);

    /// <summary>
    /// Sequential with Pack=8 lays fields out in declared order, each aligned to its own size up to
    /// 8 bytes. In a 32-bit process: bMsgSnapShot at 0, bstrSymbol pointer at 4, bstrSide at 8,
    /// nQty at 12, and fPrice at 16, since a double aligns to 8. Adding, removing or reordering a
    /// field shifts every later offset.
    /// </summary>
    [Guid("5D4A5549-619F-48AB-8E64-0CAB14A92F6F"), StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct structSTIBookUpdate
    {
        /// <summary>
        /// A 16-bit integer rather than a bool; read it as a number and compare with zero.
        /// </summary>
        public short bMsgSnapShot;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSymbol;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSide;
        public int nQty;
        public double fPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTime;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrigin;
    }

    /// <summary>
    /// The one struct packed at 4. In a 64-bit process the three BSTR pointers sit at 0, 8 and 16
    /// and nOrderRecordId at 24. With Pack=4, bstrMsgConfirm follows at 28, where Pack=8 would
    /// place it at 32. In 32-bit both packings give the same offsets, so a change to this value
    /// shows only in 64-bit builds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), Guid("5D4A5547-619F-48AB-8E64-0CAB14A92F6F")]
    public struct structSTIOrderConfirm
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAccount;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExchClOrderId;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExchOrderId;
        public int nOrderRecordId;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrMsgConfirm;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrClOrderId;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrInstrument;
    }

    /// <summary>
    /// Mixes ints, doubles, shorts and BSTRs. In a 32-bit process the four BSTR pointers fill 0 to
    /// 16, nQuantity and nMinQuantity take 16 and 20, fLmtPrice starts at 24 and fStpPrice at 32.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8), Guid("5D4A5546-619F-48AB-8E64-0CAB14A92F6F")]
    public struct structSTIOrderReject
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAccount;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSide;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrListingExchange;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSymbol;
        public int nQuantity;
        public int nMinQuantity;
        public double fLmtPrice;
        public double fStpPrice;
        public int nPriceType;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrClOrderId;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTif;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrDestination;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExecBroker;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExecInst;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAccountType;
        /// <summary>
        /// A 16-bit integer like the other short flags here. In a 32-bit process it sits at 68, and
        /// nDisplay starts at 72, leaving two bytes of padding between them.
        /// </summary>
        public short bPossDupe;
        public int nDisplay;
        public short bPriceQtyOverride;
        public short bPriceCheck;
        public int nRejectReason;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrInstrument;
        public int nRefreshQty;
        public double fDiscretion;
        public double fPegDiff;
    }

    /// <summary>
    /// The broadest order event, carrying identifiers, prices, status and times. It ends with a
    /// short, so the struct size is rounded up to a multiple of 8 because of its doubles, and that
    /// trailing padding is part of the layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8), Guid("5D4A5545-619F-48AB-8E64-0CAB14A92F6F")]
    public struct structSTIOrderUpdate
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAction;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrUserId;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAccount;
        /// <summary>
        /// Int fields such as nSeqNo are 32-bit and hold at most 2,147,483,647.
        /// </summary>
        public int nSeqNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSide;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSymbol;
        public int nQuantity;
        public int nMinQuantity;
        public int nLvsQuantity;
        public double fLmtPrice;
        public double fStpPrice;
        public int nPriceType;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrClOrderId;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExchClOrderId;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExchOrderId;
        public double fUrStpdPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTif;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrDestination;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExecBroker;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExecInst;
        /// <summary>
        /// nOrderStatus arrives as a raw int; this file defines no mapping of its values.
        /// </summary>
        public int nOrderStatus;
        public double fAvgExecPrice;
        public int nCumExecQuantity;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrderTime;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrUpdateTime;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrLogMessage;
        public int nOrderRecordId;
        public int nDbsNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrInstrument;
        public int nDisplay;
        public int nRefreshQty;
        public double fDiscretion;
        public double fPegDiff;
        public short bSvrStpReleased;
    }

    /// <summary>
    /// Shares and tickets are ints; dollars, fReal and fPositionCost are doubles. Sells are given
    /// in total (nSharesSld) and also split into long and short (nSharesSldLong, nSharesSldShort);
    /// nothing here ties the split to the total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8), Guid("5D4A5548-619F-48AB-8E64-0CAB14A92F6F")]
    public struct structSTIPositionUpdate
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAcct;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSym;
        public int nSharesBot;
        public int nSharesSld;
        public int nTicketsBot;
        public int nTicketsSld;
        public double fDollarsBot;
        public double fDollarsSld;
        public double fReal;
        public double fPositionCost;
        public int nOpeningPosition;
        public int nSharesSldLong;
        public int nSharesSldShort;
        public int nTicketsSldLong;
        public int nTicketsSldShort;
        public double fDollarsSldLong;
        public double fDollarsSldShort;
        /// <summary>
        /// bMsgSnapShot and bLast are 16-bit integers, to be read as numbers.
        /// </summary>
        public short bMsgSnapShot;
        public int nBullets;
        public int nConversion;
        public short bLast;
    }

    /// <summary>
    /// Carries the same price fields as the quote update plus fClosePrice, a listing exchange and
    /// company data. It lacks the indicator and imbalance fields the update has, so code handling
    /// both cannot treat them as one struct.
    /// </summary>
    [Guid("5D4A5543-619F-48AB-8E64-0CAB14A92F6F"), StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct structSTIQuoteSnap
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSymbol;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrListingExch;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrLastExch;
        public double fLastPrice;
        public int nLastSize;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrBbo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrBidExch;
        public double fBidPrice;
        public int nBidSize;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAskExch;
        public double fAskPrice;
        public int nAskSize;
        public double fHighPrice;
        public double fLowPrice;
        public double fOpenPrice;
        public double fClosePrice;
        public int nCumVolume;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTradeCondition;
        public int nQuoteCondition;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrCompanyName;
        public double f52WeekHigh;
        public double f52WeekLow;
        public double fEps;
        /// <summary>
        /// nSharesOutstanding, like nCumVolume and nAvgVolume, is a 32-bit int, so values above
        /// 2,147,483,647 cannot be represented.
        /// </summary>
        public int nSharesOutstanding;
        public int nSpCode;
        public double fBeta;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExDivDate;
        public int nDivFreq;
        public double fDivAmt;
        public int nAvgVolume;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrCusip;
    }

    /// <summary>
    /// Shares field names with the snapshot, but it has no bstrListingExch after bstrSymbol, so
    /// offsets differ. In a 32-bit process fLastPrice is at 8 here and at 16 in the snapshot, so
    /// neither struct can be reinterpreted as the other.
    /// </summary>
    [Guid("5D4A5541-619F-48AB-8E64-0CAB14A92F6F"), StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct structSTIQuoteUpdate
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSymbol;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrLastExch;
        public double fLastPrice;
        public int nLastSize;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrBbo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrBidExch;
        public double fBidPrice;
        public int nBidSize;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAskExch;
        public double fAskPrice;
        public int nAskSize;
        public double fHighPrice;
        public double fLowPrice;
        public double fOpenPrice;
        public int nCumVolume;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTradeCondition;
        public int nQuoteCondition;
        public double fIndicatorHigh;
        public double fIndicatorLow;
        public int nMktImbalance;
        /// <summary>
        /// The last field is a short, yet the struct size is still padded to a multiple of 8
        /// because of its double fields.
        /// </summary>
        public short bValidMktImb;
    }

    /// <summary>
    /// The trade counterpart to structSTIOrderUpdate. It shares the leading fields from bstrAction
    /// through nQuantity in the same order, then diverges: it has no nMinQuantity and adds
    /// fExecPrice and trade identifiers. As a result, later fields with the same names sit at
    /// different offsets in the two structs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8), Guid("5D4A5544-619F-48AB-8E64-0CAB14A92F6F")]
    public struct structSTITradeUpdate
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAction;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrUserId;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAccount;
        public int nSeqNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSide;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSymbol;
        public int nQuantity;
        public int nLvsQuantity;
        public double fExecPrice;
        public double fLmtPrice;
        public double fStpPrice;
        public int nPriceType;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrClOrderId;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExchClOrderId;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExchOrderId;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExchExecId;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTif;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrDestination;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExecBroker;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExecInst;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrderTime;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTradeTime;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrUpdateTime;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrLogMessage;
        public int nOrderRecordId;
        public int nTradeRecordId;
        public int nDbsNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAccountType;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSpecialist;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrContra;
        /// <summary>
        /// Three consecutive shorts take 6 bytes, and bstrInstrument is then aligned up to pointer
        /// size.
        /// </summary>
        public short bPossDupe;
        public short bClearable;
        public short bEcnFee;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrInstrument;
        public double fDiscretion;
        public double fPegDiff;
    }
}
