/*
 * Formats a numeric field as zero-padded digits and treats a null or blank value as zero.
 */
using System;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo.Campos
{
    /// <summary>
    /// Classe que irá controlar os campos Numéricos
    /// </summary>
    public class NumericoDaiSp : Campo
    {
        public NumericoDaiSp(
            string mame,
            short lentgh = 0,
            bool isMandatory = true,
            bool isFixed = true,
            short scale = 0)
        {
            Name = mame;
            Length = lentgh;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
        }

        public override string ToString()
        {
            try
            {
                if (Value == null || string.IsNullOrWhiteSpace(Value.ToString()))
                {
                    Value = 0;
                }

                // With a positive Scale, the decimal is formatted in pt-BR and its comma removed,
                // so the decimals become implied digits; otherwise the value goes through Int64
                // and invariant culture. For example, Scale 0 with Length 4 turns 7 into "0007".
                return Scale > 0 ?
                    Value.To<decimal>().ParseToString(Scale, "pt-BR").RemoveCharacter(",","").PadLeft(Length, '0') :
                    System.Convert.ToInt64(Value).ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(Length, '0');
            }
            catch (Exception e)
            {
                // Errors are rethrown with the field name and the original exception text.
                throw new Exception(string.Format("Erro no campo {0} {1}", Name, e));
            }
        }
    }
}
