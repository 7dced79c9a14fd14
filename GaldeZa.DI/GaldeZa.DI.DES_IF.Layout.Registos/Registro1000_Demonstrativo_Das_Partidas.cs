/*
 * Writes one 1000 line for every accounting entry leg in the current period's desIfRegistro1000
 * list. Each line holds the entry's CNPJ, municipality, entry number, date, amount, subtitle
 * account, leg type, event code, linked municipality and history text. Field objects are
 * registered once in column order and refilled for every row. Line numbers come from the counter
 * shared through IDesIfStore. BlocoDesIf registers this record alone, without a 0000 parent, for
 * the partidas module.
 */
using System.Collections.Generic;
using GaldeZa.DI.Comum.BLL;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES_IF.Layout.Registos
{
    public class Registro1000_Demonstrativo_Das_Partidas : RegistroDesIf, IRegistroMovimentoDesIf
    {
        private readonly IDesIfStore _desIfStore;

        private readonly Alpha numeroLinha = new Alpha("Número sequencial que identifica a linha do arquivo", 8);
        private readonly Alpha reg = new Alpha("Texto fixo contendo 0200", 4);
        private readonly Alpha CNPJ_Ctbl = new Alpha("CNPJ Lancamento", 14);
        private readonly Alpha Cod_Munc_Ctbl = new Alpha("Código Municipio", 7);
        private readonly Alpha Idto_Lanc = new Alpha("Número Lancamento", 7);
        /// <summary>
        /// The entry date goes through a date-specific field type rather than Alpha, so its text
        /// comes from NumericoDataDesIf.
        /// </summary>
        private readonly NumericoDataDesIf Dat_Lanc = new NumericoDataDesIf("Data de Lançamento", true);
        /// <summary>
        /// The amount uses width 16 with two decimal places, the same shape as the 0410 money
        /// columns.
        /// </summary>
        private readonly NumericoRegistroDesIf Valr_Prda_Lanc = new NumericoRegistroDesIf("Valor da partida do lançamento", 16, true, true, 2);
        private readonly Alpha Sub_Titu = new Alpha("Código Subtitulo PGCC Interno", 30);
        private readonly Alpha Tipo_Prda = new Alpha("Tipo de Partida", 1);
        private readonly Alpha Cod_Evto = new Alpha("Codigo do Evento", 3);
        private readonly Alpha Munc_Vinc = new Alpha("Código Municipio Correntista Instituição", 7);
        private readonly Alpha Hist_Prda = new Alpha("Descrição Detalhada da Operação", 255);

        public Registro1000_Demonstrativo_Das_Partidas(IDesIfStore DmedStore)
        {
            _desIfStore = DmedStore;

            AddFields();
        }

        /// <summary>
        /// Registration order fixes the column order of each line; moving a call moves that column
        /// in the file.
        /// </summary>
        private void AddFields()
        {
            AddField(numeroLinha);
            AddField(reg);
            AddField(CNPJ_Ctbl);
            AddField(Cod_Munc_Ctbl);
            AddField(Idto_Lanc);
            AddField(Dat_Lanc);
            AddField(Valr_Prda_Lanc);
            AddField(Sub_Titu);
            AddField(Tipo_Prda);
            AddField(Cod_Evto);
            AddField(Munc_Vinc);
            AddField(Hist_Prda);

        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var movimentos = _desIfStore.DesIfPeriodo.desIfRegistro1000;

            // The value actually written in the record-code column is "1000".
            reg.Value = "1000";
            foreach (var movimento in movimentos)
            {
                // The shared counter is advanced before use, so numbering carries on from whatever
                // was written earlier in the file.
                _desIfStore.NumeroDaLinha++;
                numeroLinha.Value = _desIfStore.NumeroDaLinha;
                CNPJ_Ctbl.Value = movimento.CNPJ_Ctbl;
                Cod_Munc_Ctbl.Value = movimento.Cod_Munc_Ctbl;
                Idto_Lanc.Value = movimento.Idto_Lanc;
                Dat_Lanc.Value = movimento.Dat_Lanc;
                Valr_Prda_Lanc.Value = movimento.Valr_Prda_Lanc;
                Sub_Titu.Value = movimento.Sub_Titu;
                Tipo_Prda.Value = movimento.Tipo_Prda;
                Cod_Evto.Value = movimento.Cod_Evto;
                Munc_Vinc.Value = movimento.Munc_Vinc;
                Hist_Prda.Value = movimento.Hist_Prda;

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// The list argument is ignored; this simply runs the parameterless Append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<DesIfPeriodo> movimentos)
        {
            Append(stringBuilder);
        }
    }
}
