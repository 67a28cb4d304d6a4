// Stand-in for the Google2u spreadsheet exporter's table interface (the generated tables in
// src/Google2u implement it); the row lookup by name every generated table defines.
namespace Google2u
{
    public interface IGoogle2uDB
    {
        IGoogle2uRow GetGenRow(string in_RowString);
    }
}
