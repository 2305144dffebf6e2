/*
 * Field data types a template declares; TemplateReader maps unrecognised types to Unknown.
 */
using System;

namespace CalbeTro.ImportDataMapper
{
    public enum DataType
    {
        Unknown = 0,
        Integer = 1,
        String = 2,
        Boolean = 3,
        Date = 4
    }
}
