/// <summary>
/// Network states with explicit values 0 to 16. Send aliases Sending at 6, so the 18 names before
/// Max hold 17 values; Max is 17, and Send and Sending cannot be separate case labels.
/// </summary>
public enum NetState
{
    Init               = 0,
    Connecting         = 1,
    Connected          = 2,
    IsConnected        = 3,
    FailConnect        = 4,
    Ready              = 5,
    Sending            = 6,
    Send               = 6,		// same as Sending
    SendError          = 7,
    SendSuccess        = 8,
    SendTimeOut        = 9,
    Receiving          = 10,
    Receive            = 11,
    ReceiveError       = 12,
    Disconnecting      = 13,
    Disconnected       = 14,
    DisconnectedBy     = 15,
    DisconnectedFail   = 16,
    
    Max                = 17,
};
