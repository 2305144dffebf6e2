/*
 * Pairs a name with an unsigned size; ToString returns only the name, so lists and string
 * conversions show the name alone.
 */
using System.Xml.XPath;

namespace CalbeTro.Platform.Support.DataProvider
{
    class OfficeRegObject
    {
        public readonly string Name;
        public readonly uint Size;

        public OfficeRegObject(string name, uint size)
        {
            Name = name;
            Size = size;
        }

        public override string ToString()
        {
            return Name;
        }
    }

}
