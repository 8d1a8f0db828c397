/*
 * Byte values for OBEX request opcodes and response codes. In an opcode the high bit 0x80 marks
 * the final packet of an operation, so Put 0x02 and Put_F 0x82 differ only in that bit, and
 * Connect, Disconnect, SetPath and Abort carry it in every case.
 */
namespace Zentevik.LanmeBex.DataSDK.Obex
{
	internal enum ObexOpCode : byte
	{
		Connect =			    0x80,		// Obex Connect
		Disconnect =			0x81,		// Obex Disconnect
		Put =				    0x02,		// Obex Non-Final Put
		Put_F =				    0x82,		// Obex Final Put
		Get =				    0x03,		// Obex Non-Final Get
		Get_F =				    0x83,		// Obex Final Get
		SetPath =               0x85,       // Obex SetPath
		Abort =				    0xFF,		// Obex Abort
	}

    /// <summary>
    /// Each response code also sets bit 0x80, and the rest follows HTTP status numbering, with the
    /// class in the upper nibble and the detail in the lower. For example, NotFound 0xC4 less 0x80
    /// is 0x44, which is 404.
    /// </summary>
    internal enum ResponseCode : byte
    {
        Continue = 0x90,
        SwitchingProtocol = 0x91,
        OK = 0xA0,
        Created = 0xA1,
        Accepted = 0xA2,
        NoAuthoritativeInformation = 0xA3,
        NoContent = 0xA4,
        ResetContent = 0xA5,
        PartialContent = 0xA6,
        MultipleChoices = 0xB0,
        MovedPermanently = 0xB1,
        MovedTemporarily = 0xB2,
        SeeOther = 0xB3,
        NotModified = 0xB4,
        UseProxy = 0xB5,
        BadRequest = 0xC0,
        Unauthorized = 0xC1,
        PaymentRequired = 0xC2,
        Forbidden = 0xC3,
        NotFound = 0xC4,
        MethodNotAllowed = 0xC5,
        NotAcceptable = 0xC6,
        ProxyAuthenticationRequired = 0xC7,
        RequestTimeOut = 0xC8,
        Conflict = 0xC9,
        Gone = 0xCA,
        LengthRequired = 0xCB,
        PreconditionFailed = 0xCC,
        RequestedEntityTooLarge = 0xCD,
        RequestURLTooLarge = 0xCE,
        UnsupportedMediaType = 0xCF,
        InternalServerError = 0xD0,
        NotImplemented = 0xD1,
        BadGateway = 0xD2,
        ServiceUnavailable = 0xD3,
        GatewayTimeout = 0xD4,
        VersionNotSupported = 0xD5,
        DatabaseFull = 0xE0,
        DatabaseLocked = 0xE1
    }
}
