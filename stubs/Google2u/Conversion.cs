// Stand-in for the Google2u exporter's Conversion namespace, which the generated tables import
// (`using Google2u.Conversion;`) but call nothing from: one type, so the namespace exists.
namespace Google2u.Conversion
{
    public static class Converter
    {
    }
}
