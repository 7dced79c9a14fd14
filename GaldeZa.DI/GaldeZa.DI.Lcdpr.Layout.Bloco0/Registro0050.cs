/*
 * Writes one 0050 line for each lcdprRegistro0050 entry in the store whose CodigoContaBancaria is
 * not the empty string. Banco, Agencia and NumeroConta pass through SomenteNumeros before being
 * set. Agencia and NumeroConta use the Numerico type, while the other numeric columns use
 * NumericoZeroEsquerdaLcpr. This record does not call child records.
 */
using GaldeZa.DI.Lcdpr.Layout.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Lcdpr.Layout.Bloco0
{
    public class Registro0050 : RegistroLcdpr
    {
        private readonly ILcdprStore _LcdprStore;
        private readonly NumericoZeroEsquerdaLcpr _CodigoContaBancaria = new NumericoZeroEsquerdaLcpr("CodigoContaBancaria", 3,true, true);
        private readonly Alpha _CodigoPais = new Alpha("CodigoPais", 3, false, false);
        private readonly NumericoZeroEsquerdaLcpr _Banco = new NumericoZeroEsquerdaLcpr("Banco", 3, true, true);
        private readonly Alpha _NomeBanco = new Alpha("NomeBanco", 30, false, false);
        private readonly Numerico _Agencia = new Numerico("Agencia", 4, true, false);
        private readonly Numerico _NumeroConta = new Numerico("NumeroConta", 16, true, false);

        public Registro0050(ILcdprStore LcdprStore)
        : base("0050")
        {
            _LcdprStore = LcdprStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_CodigoContaBancaria);
            AddField(_CodigoPais);
            AddField(_Banco);
            AddField(_NomeBanco);
            AddField(_Agencia);
            AddField(_NumeroConta);

        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // This increment happens once on entry, even if no line is written, in addition to the
            // one per written line below. With three non-empty accounts, the total grows by 4.
            _LcdprStore.QuantidadeRegistros++;

            foreach (var R0050 in _LcdprStore.LcdprRegistro0000.lcdprRegistro0050)
            {
                // Only an exact empty string is skipped. A null or whitespace code still passes
                // this check and is written.
                if (R0050.CodigoContaBancaria != string.Empty)
                {
                    _LcdprStore.QuantidadeRegistros++;

                    _CodigoContaBancaria.Value = R0050.CodigoContaBancaria;
                    _CodigoPais.Value = R0050.CodigoPais;
                    _Banco.Value = R0050.Banco.SomenteNumeros();
                    _NomeBanco.Value = R0050.NomeBanco;
                    _Agencia.Value = R0050.Agencia.SomenteNumeros();
                    _NumeroConta.Value = R0050.NumeroConta.SomenteNumeros();
                    AppendLine(stringBuilder);
                }
            }
        }



    }

}
