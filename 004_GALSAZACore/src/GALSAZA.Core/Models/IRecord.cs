namespace GALSAZA.Core.Models
{
    public interface IMobileSearchable
    {
        bool Find(string findString);
    }

    public interface IRecord : IMobileSearchable
    {
        float CellOneWidthPercent { get; }
        float CellTwoWidthPercent { get; }
        float CellThreeWidthPercent { get; }
        float CellFourWidthPercent { get; }

        string Cell1ValueText { get; }
        string Cell1TitleText { get; }
        AlertTypes Cell1AlertType { get; }
        string Cell2ValueText { get; }
        string Cell2TitleText { get; }
        AlertTypes Cell2AlertType { get; }
        string Cell3ValueText { get; }
        string Cell3TitleText { get; }
        AlertTypes Cell3AlertType { get; }
        string Cell4ValueText { get; }
        string Cell4TitleText { get; }

        string KeyValue { get; }
        string KeyAlertValue { get; }
    }

    public interface IGraphPoint
    {
        ulong U { get; set; }
        int? V { get; set; }
        bool IsMark { get; set; }
    }

    public interface IGraphPointDouble
    {
        ulong U { get; set; }
        double? V { get; set; }
    }
}
