/// <summary>
/// Pairs a marker image with the asset bundle holding its content.
/// </summary>
public class JPGUrl2ImageTargetUrl
{
    public string ImageTargetURL;
    public string JpgNameURL;
    public bool isLocalImage;
}
