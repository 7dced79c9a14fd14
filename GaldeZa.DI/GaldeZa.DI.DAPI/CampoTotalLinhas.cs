/*
 * Builds the closing record-type "99" line: the state registration, the period dates and a line
 * total computed from every block of the injected IArquivo. The count reflects whatever the file's
 * blocks and records report when Append runs, so the result depends on when it is called.
 */
using System.Linq;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAPI
{
    public class CampoTotalLinhas : RegistroDapi
    {
        private readonly IDapiStore _dapiStore;
        private readonly IArquivo _arquivo;

        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual =
            new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", true, 8);

        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia", true);

        private readonly NumericoGiaSp _totalLinhas = new NumericoGiaSp("totalLinhas", 4, true, true, 0);

        public CampoTotalLinhas(IDapiStore dapiStore, IArquivo arquivo) : base("99")
        {
            _dapiStore = dapiStore;
            _arquivo = arquivo;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_anoMesDia);
            AddField(_diaInical);
            AddField(_totalLinhas);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var entidade = _dapiStore.Entidade;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _anoMesDia.Value = _dapiStore.DataFinal;
            _diaInical.Value = _dapiStore.DataInicio;
            // Each block must implement IBlocoGia. Otherwise the cast yields null and reading
            // bloco.Registros in GetCountSum throws.
            var sumRegistros = _arquivo.Blocos.Sum(bloco => GetCountSum(bloco as IBlocoGia));

            _totalLinhas.Value = sumRegistros;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Counts one for the block itself plus each record's GetSum. Example: two blocks whose
        /// records report 3 and 5 give (1 + 3) + (1 + 5) = 10.
        /// </summary>
        private long GetCountSum(IBlocoGia bloco)
        {
            return 1 + bloco.Registros.Sum(registro => registro.GetSum());
        }
    }
}
