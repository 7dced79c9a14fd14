/*
 * Writes the closing "T9" line of the DCTF file. Append fills the establishment CNPJ, competence
 * and situation from the shared IDctfStore and its settings, plus the event date, which is empty
 * for an original declaration and DataFinal otherwise. The total line count is computed from every
 * block of the IArquivo and written before AppendLine.
 */
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;
using System.Linq;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Campos;
using GaldeZa.DI.Modelo22TextFile.Campos;
using GaldeZa.Infra;

namespace GaldeZa.DI.DCTF.Layout.Registros
{
    public class RegistroTrailler : RegistroDctf
    {
        private readonly IDctfStore _dctfStore;
        private readonly IArquivo _arquivo;
        private readonly AlphaGiaSp _tipoRegistro = new AlphaGiaSp("Tipo", 2);

        private readonly NumericoCodigoIdentificacaoModel22 _cnpj =
            new NumericoCodigoIdentificacaoModel22("CNPJ", 14, true);

        private readonly NumericoAnoMes _anoMesCompetencia =
            new NumericoAnoMes("Ano e Mes Competência da Declaração", true);

        private readonly NumericoGiaSp _situacao = new NumericoGiaSp("Situação", 1, true);
        private readonly NumericoDataDctf _dataEvento = new NumericoDataDctf("Data de Ocorrência do Evento", true);
        private readonly NumericoGiaSp _totalLinhas = new NumericoGiaSp("totalLinhas", 5, true);
        private readonly NumericoGiaSp _reservado = new NumericoGiaSp("Reservado", 66, true);

        /// <summary>
        /// The record type is fixed to "T9" here, and Append never changes it.
        /// </summary>
        public RegistroTrailler(IDctfStore dctfStore, IArquivo arquivo)
        {
            _dctfStore = dctfStore;
            _arquivo = arquivo;
            _tipoRegistro.Value = "T9";
            AddFields();
        }

        private void AddFields()
        {
            AddField(_tipoRegistro);
            AddField(_cnpj);
            AddField(_anoMesCompetencia);
            AddField(_situacao);
            AddField(_dataEvento);
            AddField(_totalLinhas);
            AddField(_reservado);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var declaracaoDebitoCreditoSetting = _dctfStore.DeclaracaoDebitoCreditoSetting;
            _cnpj.Value = _dctfStore.Estabelecimento.Cnpj.NoSimbols();
            _anoMesCompetencia.Value = declaracaoDebitoCreditoSetting.DataInicial;
            _situacao.Value = declaracaoDebitoCreditoSetting.SituacaoId;
            if (_dctfStore.SituacaoDctfEnum == SituacaoDctfEnum.Original)
            {
                _dataEvento.Value = null;
            }
            else
            {
                _dataEvento.Value = _dctfStore.DataFinal;
            }
            // Every block must be an IBlocoDctf, since the as-cast yields null otherwise. Example:
            // two blocks whose records' GetSum values add up to 3 and 5 give (1+3)+(1+5) = 10.
            var totalRegistros = _arquivo.Blocos.Sum(bloco => GetCountSum(bloco as IBlocoDctf));
            _totalLinhas.Value = totalRegistros;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Adds one per block to the GetSum of its records, so a block with no records counts as 1.
        /// </summary>
        private static long GetCountSum(IBlocoDctf bloco)
        {
            return 1 + bloco.Registros.Sum(registro => registro.GetSum());
        }
    }
}
