/*
 * Formats a date Campo as an eight-digit yyyyMMdd string, or returns "00000000" of the same width
 * when Value is null.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Modelo22TextFile.Campos
{
    public class NumericoDataModel22 : Campo
    {
        public NumericoDataModel22(string mame, bool isMandatory = true)
        {
            this.Name = mame;
            this.IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (this.Value == null)
            {
                return "00000000";
            }
            else
            {
                // The yyyy, MM and dd parts each zero-pad, which keeps the width at eight for
                // four-digit years.
                return this.Value.To<DateTime>().ToString("yyyyMMdd");
            }
        }
    }
}
