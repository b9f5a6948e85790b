/*
 * Declares the shared constants and callback shapes for a camera wrapper: pixel format codes and
 * the bit fields that build and split them, image border modes, feature node kinds and attributes,
 * and an event interface with a native callback delegate. Each pixel format code in the first enum
 * packs a color class in its top byte, the bits per pixel in the next byte and an ID in its low 16
 * bits. The masks and shift in the second enum recover those three parts from a code.
 */
namespace velbetro {
    using System;
    using System.Security;
    
    
    /// <summary>
    /// Each code is the sum of a color class, an occupy size and an ID from the definitions enum;
    /// for example MONO8, 17301505, is 16777216 (MONO) plus 524288 (8 bits) plus ID 1.
    /// </summary>
    public enum GVSP_PIXEL_TYPES : uint {
        
        GVSP_PIX_MONO8 = 17301505u,
        
        GVSP_PIX_MONO8_SIGNED = 17301506u,
        
        GVSP_PIX_MONO10 = 17825795u,
        
        GVSP_PIX_MONO10_PACKED = 17563652u,
        
        GVSP_PIX_MONO12 = 17825797u,
        
        GVSP_PIX_MONO12_PACKED = 17563654u,
        
        GVSP_PIX_MONO16 = 17825799u,
        
        GVSP_PIX_BAYGR8 = 17301512u,
        
        GVSP_PIX_BAYRG8 = 17301513u,
        
        GVSP_PIX_BAYGB8 = 17301514u,
        
        GVSP_PIX_BAYBG8 = 17301515u,
        
        GVSP_PIX_BAYGR10 = 17825804u,
        
        GVSP_PIX_BAYRG10 = 17825805u,
        
        GVSP_PIX_BAYGB10 = 17825806u,
        
        GVSP_PIX_BAYBG10 = 17825807u,
        
        GVSP_PIX_BAYGR12 = 17825808u,
        
        GVSP_PIX_BAYRG12 = 17825809u,
        
        GVSP_PIX_BAYGB12 = 17825810u,
        
        GVSP_PIX_BAYBG12 = 17825811u,
        
        GVSP_PIX_BAYGR16 = 17825838u,
        
        GVSP_PIX_BAYRG16 = 17825839u,
        
        GVSP_PIX_BAYGB16 = 17825840u,
        
        GVSP_PIX_BAYBG16 = 17825841u,
        
        /// <summary>
        /// RGB8_PACKED, 35127316, is 33554432 (RGB) plus 1572864 (24 bits) plus ID 20.
        /// </summary>
        GVSP_PIX_RGB8_PACKED = 35127316u,
        
        GVSP_PIX_BGR8_PACKED = 35127317u,
        
        GVSP_PIX_RGBA8_PACKED = 35651606u,
        
        GVSP_PIX_BGRA8_PACKED = 35651607u,
        
        GVSP_PIX_RGB10_PACKED = 36700184u,
        
        GVSP_PIX_BGR10_PACKED = 36700185u,
        
        GVSP_PIX_RGB12_PACKED = 36700186u,
        
        GVSP_PIX_BGR12_PACKED = 36700187u,
        
        GVSP_PIX_RGB16 = 36700211u,
        
        GVSP_PIX_RGB10V1_PACKED = 35651612u,
        
        GVSP_PIX_RGB10V2_PACKED = 35651613u,
        
        GVSP_PIX_YUV411_PACKED = 34340894u,
        
        GVSP_PIX_YUV422_PACKED = 34603039u,
        
        GVSP_PIX_YUV444_PACKED = 35127328u,
        
        GVSP_PIX_RGB8_PLANAR = 35127329u,
        
        GVSP_PIX_RGB10_PLANAR = 36700194u,
        
        GVSP_PIX_RGB12_PLANAR = 36700195u,
        
        GVSP_PIX_RGB16_PLANAR = 36700196u,
    }
    
    /// <summary>
    /// Holds the bit parts and masks behind the pixel format codes; each occupy value is a bit
    /// count shifted left by 16, so 8 bits gives 524288.
    /// </summary>
    public enum GVSP_PIXEL_TYPES_DEFS : uint {
        
        GVSP_PIX_MONO = 16777216u,
        
        GVSP_PIX_RGB = 33554432u,
        
        /// <summary>
        /// Sets only the highest bit, which lies inside the color mask, so a custom code reads as a
        /// separate color class.
        /// </summary>
        GVSP_PIX_CUSTOM = 2147483648u,
        
        /// <summary>
        /// ANDing a code with this top-byte mask leaves just its color class, which can then be
        /// compared with MONO or RGB.
        /// </summary>
        GVSP_PIX_COLOR_MASK = 4278190080u,
        
        GVSP_PIX_OCCUPY8BIT = 524288u,
        
        GVSP_PIX_OCCUPY12BIT = 786432u,
        
        GVSP_PIX_OCCUPY16BIT = 1048576u,
        
        GVSP_PIX_OCCUPY24BIT = 1572864u,
        
        GVSP_PIX_OCCUPY32BIT = 2097152u,
        
        GVSP_PIX_OCCUPY36BIT = 2359296u,
        
        GVSP_PIX_OCCUPY48BIT = 3145728u,
        
        /// <summary>
        /// The effective size is (code AND this mask) shifted right by the shift below; for
        /// RGB8_PACKED that gives 1572864 &gt;&gt; 16 = 24 bits.
        /// </summary>
        GVSP_PIX_EFFECTIVE_PIXEL_SIZE_MASK = 16711680u,
        
        GVSP_PIX_EFFECTIVE_PIXEL_SIZE_SHIFT = 16u,
        
        /// <summary>
        /// Keeps the low 16 bits, so MONO8 yields ID 1 and RGB8_PACKED yields ID 20.
        /// </summary>
        GVSP_PIX_ID_MASK = 65535u,
    }
    
    /// <summary>
    /// The underlying type is long rather than uint, so a value of this type converts to a 64-bit
    /// integer.
    /// </summary>
    public enum IMAGE_PROC_BORDER_TYPE : long {
        
        velbetro_IPBT_BILINEAR_BORDER = 0L,
        
        velbetro_IPBT_BLACK_BORDER = 1L,
        
        velbetro_IPBT_CROP_BORDER = 2L,
        
        velbetro_IPBT_COLORIZED_BORDER = 3L,
    }
    
    /// <summary>
    /// Node kinds run 0 to 30 with no gaps, and 0 marks a kind that is not recognized.
    /// </summary>
    public enum NODE_TYPES : uint {
        
        UnknowNodeType = 0u,
        
        INode = 1u,
        
        ICategory = 2u,
        
        IInteger = 3u,
        
        IEnumeration = 4u,
        
        IEnumEntry = 5u,
        
        IMaskedIntReg = 6u,
        
        IRegister = 7u,
        
        IIntReg = 8u,
        
        IFloat = 9u,
        
        IFloatReg = 10u,
        
        ISwissKnife = 11u,
        
        IIntSwissKnife = 12u,
        
        IIntKey = 13u,
        
        ITextDesc = 14u,
        
        IPort = 15u,
        
        IConfRom = 16u,
        
        IAdvFeatureLock = 17u,
        
        ISmartFeature = 18u,
        
        IStringReg = 19u,
        
        IBoolean = 20u,
        
        ICommand = 21u,
        
        IConverter = 22u,
        
        IIntConverter = 23u,
        
        IChunkPort = 24u,
        
        INodeMap = 25u,
        
        INodeMapDyn = 26u,
        
        IDeviceInfo = 27u,
        
        ISelector = 28u,
        
        IPortConstruct = 29u,
        
        IString = 30u,
    }
    
    public enum NAMESPACE : uint {
        
        CUSTOM = 0u,
        
        STANDARD = 1u,
        
        UNDEF = 2u,
    }
    
    public enum REPRESENTATION : uint {
        
        LINEAR = 0u,
        
        LOGARITHMIC = 1u,
        
        BOOLEAN = 2u,
        
        PURENUMBER = 3u,
        
        HEX_NUMBER = 4u,
        
        UNDEF = 5u,
    }
    
    public enum STANDARD_NAMESPACE : uint {
        
        NONE = 0u,
        
        GEV = 1u,
        
        IIDC = 2u,
        
        CL = 3u,
        
        UNDEF = 4u,
    }
    
    public enum VISIBILITY : uint {
        
        BEGINNER = 0u,
        
        EXPERT = 1u,
        
        GURU = 2u,
        
        INVISIBLE = 3u,
        
        /// <summary>
        /// UNDEF is 99, not 4, so it does not continue the sequence of the levels above.
        /// </summary>
        UNDEF = 99u,
    }
    
    /// <summary>
    /// An implementer gets the affected device for connect and disconnect events, and the device
    /// plus a message for log events.
    /// </summary>
    public interface ICallbackEvent {
        
        void OnConnect(velbetro.IDevice device);
        
        void OnDisconnect(velbetro.IDevice device);
        
        void OnLog(velbetro.IDevice device, velbetro.EventMessage message);
    }
    
    /// <summary>
    /// Native code calls this signature with raw handles and a type number, and passes the info
    /// struct by reference.
    /// </summary>
    public delegate void ICallbackEvent_Function(System.IntPtr hApi, System.IntPtr hDevice, uint type, ref velbetro.CallbackInfo info);
}
