// Stand-in for the Google2u spreadsheet exporter's row interface (the generated tables in
// src/Google2u implement it); only the members every generated row defines.
namespace Google2u
{
    public interface IGoogle2uRow
    {
        int Length { get; }
        string this[int i] { get; }
        string GetStringDataByIndex(int index);
        string GetStringData(string colID);
    }
}
