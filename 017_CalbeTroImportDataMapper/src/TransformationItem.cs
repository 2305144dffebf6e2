/*
 * Holds one immutable source-to-sink pair, read by TransformationReader from the Source and Sink
 * attributes of a FieldMappings child.
 */
namespace CalbeTro.ImportDataMapper
{
    internal class TransformationItem
    {
        string _Source;
        string _Sink;
        public TransformationItem(string source, string sink)
        {
            this._Source = source;
            this._Sink = sink;
        }
        public string Source
        {
            get
            {
                return _Source;
            }
        }
        public string Sink
        {
            get
            {
                return _Sink;
            }
        }
    }
}
