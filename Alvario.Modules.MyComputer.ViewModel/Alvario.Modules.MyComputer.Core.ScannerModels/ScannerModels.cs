namespace Alvario.Modules.MyComputer.Core.ScannerModels
{
    /// <summary>
    /// The scanner's definition of a group of trash, which group results point at.
    /// </summary>
    public class TrashGroupScannerModel
    {
    }

    /// <summary>
    /// The scanner's definition of a data source (a program or place) inside a group.
    /// </summary>
    public class TrashDataSourceScannerModel
    {
    }

    /// <summary>
    /// The scanner's definition of a path inside a data source, which remains are found by.
    /// </summary>
    public class TrashPathScannerModel
    {
    }
}
