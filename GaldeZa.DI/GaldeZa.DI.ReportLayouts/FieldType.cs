/*
 * Maps each eFieldType value to a fixed Portuguese display label with one static switch, so no
 * instance or state is involved.
 */
using System;

namespace GaldeZa.DI.ReportLayouts
{
    public class FieldType
    {
        public static String GetName(eFieldType SourceField)
        {
            String vFieldName;

            switch (SourceField)
            {
                case eFieldType.dt_NUMBER:
                    vFieldName = "Inteiro";
                    break;

                case eFieldType.dt_DECIMAL:
                    vFieldName = "Decimal";
                    break;

                case eFieldType.dt_TEXT:
                    vFieldName = "Texto";
                    break;

                case eFieldType.dt_DATE:
                    vFieldName = "Data";
                    break;

                // Any value outside the four handled members gets this label instead of an
                // exception.
                default:
                    vFieldName = "Não definido";
                    break;
            }
            return vFieldName;
        }
    }
}
