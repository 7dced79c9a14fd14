/*
 * Formats a date field as yyyyMMdd. A null value throws if the field is mandatory, which is the
 * constructor default. A null optional value or DateTime.MinValue gives "00000000", which
 * Registro3 and Registro4 use to blank the date of direct imports.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCR_e.Registros.Campos
{
    public class DataDCRE : Campo
    {
        public DataDCRE(string mame, bool isMandatory = true, short scale = 8)
        {
            Name = mame;
            IsMandatory = isMandatory;
            Scale = scale;
        }

        public override string ToString()
        {
            if (Value == null && IsMandatory)
                throw new Exception("Campo de data está marcado como obrigatório mas foi informado como nulo");

            return (Value == null || Value.To<DateTime>() == DateTime.MinValue) ? "00000000" : Value
                .To<DateTime>()
                .ToString("yyyyMMdd")
                .PadLeft((int)Scale);
        }

    }
}
