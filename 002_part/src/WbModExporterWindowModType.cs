/// <summary>
/// The kind of mod a package handed to WbModExporterWindow holds.
/// </summary>
public enum WbModExporterWindowModType
{
    Vehicle = 0,
}
