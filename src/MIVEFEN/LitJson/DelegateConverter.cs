/*
 * Declares the exporter, factory and importer delegates for LitJson. Each comes as an untyped
 * internal form and a public generic form.
 */
namespace MIVEFEN.LitJson
{
    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);

    internal delegate object FactoryFunc ();
    public delegate T FactoryFunc<T> ();

    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);

}
