/// <summary>
/// Login (0) and Register (1) views with Max 2; Default aliases Login and is declared after Max.
/// </summary>
public enum HubLoginViewType
{
    HubLoginViewType_Login,
    HubLoginViewType_Register,
    HubLoginViewType_Max,
    HubLoginViewType_Default = HubLoginViewType_Login,
}; 
