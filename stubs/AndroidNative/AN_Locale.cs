// Stands in for AN_Locale of the Android plug-in: the phone's locale as the plug-in reports it.
public class AN_Locale
{
    public AN_Locale(string countryCode)
    {
        CountryCode = countryCode;
    }

    public string CountryCode { get; private set; }
}
