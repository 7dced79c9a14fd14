/*
 * Formats a date field as ddMMyyyy text, left-padded with spaces to Scale, for a fixed-width
 * record. A null value on a mandatory field, and any conversion error, is rethrown as an exception
 * that carries the field's name.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Convenio.Campos
{
    internal class DataHoraConvenio : Campo
    {
        public DataHoraConvenio(string name, bool isMandatory = true, short scale = 8)
        {
            Name = name;
            IsMandatory = isMandatory;
            Scale = scale;
        }

        public override string ToString()
        {
            try
            {
                if (Value == null && IsMandatory)
                {
                    throw new Exception("Campo de data está marcado como obrigatório mas foi informado como nulo");
                }
                var value = Value.To<DateTime>().ToString("ddMMyyyy");
                // DateTime.MinValue formats as "01010001", so it is written as eight zeros
                // instead.
                if (value == DateTime.MinValue.ToString("ddMMyyyy"))
                {
                    value = "00000000";
                }
                return value.PadLeft(Scale);
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro no campo {Name} {ex}");
            }
        }
    }
}
