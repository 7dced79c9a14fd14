/*
 * Formats a date field as ddMMyyyy, rejecting a null value when the field is mandatory.
 */
using System;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo.Campos
{
    /// <summary>
    ///  Classe que controla a Data (com Hora)
    /// </summary>
    public class DataHoraDaiSp : Campo
    {
        public DataHoraDaiSp(string name, bool isMandatory = true, short scale = 8)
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

                var data =  Value.To<DateTime>().ToString("ddMMyyyy");

                // DateTime.MinValue is written as eight zeros instead of its formatted day, month
                // and year.
                if (data == DateTime.MinValue.ToString("ddMMyyyy"))
                {
                    data = "00000000";
                }

                // PadLeft pads with spaces; with the default Scale of 8, the eight-character date
                // is returned unchanged.
                return data.PadLeft(Scale); 
            }
            catch(Exception e)
            {
                // Errors are rethrown with the field name and the original exception text.
                throw new Exception(string.Format("Erro no campo {0} {1}", Name, e));
            }
        }
    }
}
