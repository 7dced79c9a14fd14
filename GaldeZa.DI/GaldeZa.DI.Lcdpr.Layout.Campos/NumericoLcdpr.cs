using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Lcdpr.Layout.Campos
{

    /// <summary>Classe que representa um campo Numerico do Registro Contábil Digital da Receita Federal do Brasil.
    /// </summary>
    public class NumericoLcdpr : Campo
    {
        /// <summary>Construtor responsável por montar um campo numérico.
        /// </summary>
        /// <param name="mame">Nome do campo que será montado.</param>
        /// <param name="lentgh">Tamanho do campo que será montando.</param>
        /// <param name="isMandatory">Indica se o campo é obrigatório.</param>
        /// <param name="isFixed">Indica se o campo é de tamanho fixo.</param>
        /// <param name="scale">Indica quantas casas decimais tem no campo numérico.</param>
        public NumericoLcdpr(string mame, short lentgh = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
        {
            Name = mame;
            Length = lentgh;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
        }

        /// <summary>
        /// With Scale, the decimal is formatted in pt-BR, the comma is removed and the result is
        /// zero-padded. 12.5 with Length 5 and Scale 2 gives "01250". PadLeft never truncates, so
        /// longer values exceed Length.
        /// </summary>
        public override string ToString()
        {
            try
            {
                long numInt64;

                // Null or blank is written back into Value as 0, so the field keeps 0 after
                // formatting.
                if (Value == null || string.IsNullOrWhiteSpace(Value.ToString()))
                    Value = 0;

                if (Scale > 0)
                    return Value.To<decimal>().ParseToString(Scale, "pt-BR").RemoveCharacter(",","").PadLeft(Length, '0');

                numInt64 = Convert.ToInt64(Value);
                return numInt64.ToString(CultureInfo.InvariantCulture).PadLeft(Length, '0');
            }
            catch (Exception ex)
            {
                
                throw new FormatException(string.Format("Erro no campo {0}", Name), ex);
            }
        }
    }

    /// <summary>
    /// Keeps only digits and left-pads with zeros to Length when ZeroEsquerda. Null or empty gives
    /// Length zeros. "01234-567" with Length 8 gives "01234567".
    /// </summary>
    internal class NumericoZeroEsquerdaLcpr : Campo
    {
        public NumericoZeroEsquerdaLcpr(string mame, short lentgh = 1, bool isMandatory = true,
            bool isFixed = true, short scale = 0, bool zeroEsquerda=true)
        {
            Name = mame;
            Length = lentgh;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
            ZeroEsquerda = zeroEsquerda;
        }

        public bool ZeroEsquerda { get; }

        public override string ToString()
        {
            try
            {
                var valorString = Value.To<string>();
                if (valorString != null && valorString.Length >0)
                    return ZeroEsquerda ? valorString.SomenteNumeros().PadLeft(Length, '0') : valorString.SomenteNumeros();
                return new string('0', Length);
            }
            catch (Exception ex)
            {
                throw new FormatException("Erro no campo " + Name, ex);
            }
        }
    }

    /// <summary>
    /// Writes month and year as "MMyyyy". Null gives an empty string and logs a warning when the
    /// field is mandatory.
    /// </summary>
    internal class NumericoMesAnoLcpr : Campo
    {
        private readonly TaxOne.Tipos.Log.ILog _log = TaxOne.Tipos.Log.LogFactory.GetLog<NumericoMesAnoLcpr>();

        public NumericoMesAnoLcpr(string mame, bool isMandatory = true)
        {
            Name = mame;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (Value == null && IsMandatory)
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");
            
            if (Value == null)
                return string.Empty;

            return Value.To<DateTime>().ToString("MMyyyy");
        }
    }

    /// <summary>Classe que representa um campo de valor de data  do Registro Contábil Digital da Receita Federal do Brasil.
    /// </summary>
    public class NumericoDataLcdpr : Campo
    {
        private readonly TaxOne.Tipos.Log.ILog _log = TaxOne.Tipos.Log.LogFactory.GetLog<Sped.Campos.NumericoData>();

        /// <summary>Construtor responsável por montar um campo numérico.
        /// </summary>
        /// <param name="mame">Nome do campo que será montado.</param>  
        /// <param name="isMandatory">Indica se o campo é obrigatório.</param>
        public NumericoDataLcdpr(string mame,  bool isMandatory = true)
        {
            Name = mame;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (Value == null && IsMandatory)
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");

            // DateTime.MinValue is written as empty, like null, but only null triggers the
            // warning.
            if (Value == null || Value.To<DateTime>()== DateTime.MinValue)
                return string.Empty;

            return Value.To<DateTime>().ToString("ddMMyyyy");
        }
    }
}
