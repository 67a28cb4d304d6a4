/// <summary>
/// A heart sent or asked for between friends: a social app request (SocialManager.AppRequest) with
/// its data read as the message's type.
/// </summary>
public class SocialMessageData
{
    // the same values as GUISendHeart.Type
    public enum SocialMessageType
    {
        SendHeart,
        RequestHeart,
    }

    public SocialMessageType Type;
    public string ID;
    public string FromID;
    public string FromName;

    public SocialMessageData(SocialManager.AppRequest request)
    {
        ID = request.ID;
        FromID = request.FromID;
        FromName = request.FromName;
        Type = (SocialMessageType)System.Enum.Parse(typeof(SocialMessageType), request.Data);
    }

    // the data put into an app request of this type
    public static string GetSocialMessageData(SocialMessageType type)
    {
        return type.ToString();
    }
}
