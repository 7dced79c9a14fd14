/*
 * Writes the header line of the declaration file, then has each movement record it was given write
 * its own output after it. The constructor fixes the field order and the list of child records.
 * Append reads the store only when it runs, fills every field that has a value, writes the header
 * through AppendLine, then walks the child list in order. Output order is therefore header first,
 * then children in list order, with nothing written between them.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DCTF.Layout.Dados;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.Dirf.Layout;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Campos;
using GaldeZa.DI.Modelo22TextFile.Campos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCTF.Layout.Registros
{
    public class RegistroHeader : RegistroDctf
    {
        /// <summary>
        /// Store that Append reads each time it runs, so the header reflects the store's state at
        /// write time, not at construction.
        /// </summary>
        private readonly IDctfStore _dctfStore;
        /// <summary>
        /// Child records written after the header in list order. The constructor also hands this
        /// same list to AddRecords.
        /// </summary>
        private readonly List<IRegistroMovimentoDctf> _registroMovimentoDctfs;
        /// <summary>
        /// Constant written into the second reserved field on every Append.
        /// </summary>
        private const string constRetificadora = "1930";
        private readonly AlphaGiaSp _dctmf = new AlphaGiaSp("DCTMF", 5);
        private readonly AlphaGiaSp _reservado1 = new AlphaGiaSp("Reservado", 7);
        private readonly NumericoAnoDirf _anoCompetencia = new NumericoAnoDirf("Ano de Competência da Declaração", true);
        private readonly NumericoGiaSp _reservado2 = new NumericoGiaSp("Reservado", 4, true);
        private readonly NumericoGiaSp _tipoDeclaracao = new NumericoGiaSp("Tipo de Declaração", 1, true);
        private readonly NumericoCodigoIdentificacaoModel22 _cnpj = new NumericoCodigoIdentificacaoModel22("CNPJ", 14, true);
        private readonly NumericoGiaSp _reservado3 = new NumericoGiaSp("Reservado", 1, true);
        private readonly NumericoGiaSp _versao = new NumericoGiaSp("Versao", 3, true);
        private readonly AlphaGiaSp _nomeEmpresarial = new AlphaGiaSp("Nome Empresarial", 60, false, true);
        private readonly AlphaGiaSp _uf = new AlphaGiaSp("UF", 2);
        private readonly NumericoGiaSp _reservado4 = new NumericoGiaSp("Reservado", 11, true);
        private readonly NumericoCodigoIdentificacaoModel22 _situacao = new NumericoCodigoIdentificacaoModel22("Situação", 2, true);
        private readonly NumericoAnoMes _anoMesCompetencia = new NumericoAnoMes("Ano e Mes Competência da Declaração", true);
        private readonly NumericoGiaSp _reservado5 = new NumericoGiaSp("Reservado", 11, true);
        private readonly NumericoDataDctf _periodoBaseInicial = new NumericoDataDctf("Período Base Inicial", true);
        private readonly NumericoDataDctf _periodoBaseFinal = new NumericoDataDctf("Período Base Final", true);
        private readonly NumericoDataDctf _dataEvento = new NumericoDataDctf("Data de Ocorrência do Evento", true);
        private readonly NumericoGiaSp _reservado6 = new NumericoGiaSp("Reservado", 219, true);

        /// <summary>
        /// Field registration has to happen before AddRecords so the header's own fields are set up
        /// before any child record. The literal record marker is assigned once here because Append
        /// never changes it.
        /// </summary>
        public RegistroHeader(IDctfStore dctfStore, List<IRegistroMovimentoDctf> registroMovimentoDctfs)

        {
            _dctfStore = dctfStore;
            _registroMovimentoDctfs = registroMovimentoDctfs;
            _dctmf.Value = "DCTFM";
            AddFields();
            // ToList builds a new list typed as IRegistroDctf, so later changes to the caller's
            // list reach Append's loop but not this copy.
            AddRecords(_registroMovimentoDctfs.ToList<IRegistroDctf>());
        }

        /// <summary>
        /// The order of AddField calls is the left-to-right order of the fields in the line. Moving
        /// a call shifts every field after it.
        /// </summary>
        private void AddFields()
        {
            AddField(_dctmf);
            AddField(_reservado1);
            AddField(_anoCompetencia);
            AddField(_reservado2);
            AddField(_tipoDeclaracao);
            AddField(_cnpj);
            AddField(_reservado3);
            AddField(_versao);
            AddField(_nomeEmpresarial);
            AddField(_uf);
            AddField(_reservado4);
            AddField(_situacao);
            AddField(_anoMesCompetencia);
            AddField(_reservado5);
            AddField(_periodoBaseInicial);
            AddField(_periodoBaseFinal);
            AddField(_dataEvento);
            AddField(_reservado6);
        }

        /// <summary>
        /// Every value is set again on each call, so calling Append twice writes two identical
        /// headers, each followed by the children.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            var declaracao = _dctfStore.DeclaracaoDebitoCreditoSetting;
            // The same DataInicial fills the competence year, the year-month field and the initial
            // base period, so all three come from one date.
            _anoCompetencia.Value = declaracao.DataInicial;
            _reservado2.Value = constRetificadora;
            _tipoDeclaracao.Value = declaracao.Retificadora;
            // Symbols are stripped from the CNPJ and accents from the company name before they are
            // written.
            _cnpj.Value = _dctfStore.Estabelecimento.Cnpj.NoSimbols();
            // The version is a fixed literal and does not come from the store.
            _versao.Value = 330;
            _nomeEmpresarial.Value = _dctfStore.Estabelecimento.Nome.NoAccents();
            _uf.Value = _dctfStore.Estabelecimento.UF;
            _situacao.Value = _dctfStore.SituacaoDctfEnum;
            _anoMesCompetencia.Value = declaracao.DataInicial;
            _periodoBaseInicial.Value = declaracao.DataInicial;
            _periodoBaseFinal.Value = declaracao.DataFinal;
            // An original declaration has no event date, so the field is set to null. Any other
            // situation uses the declaration's final date.
            if (_dctfStore.SituacaoDctfEnum == SituacaoDctfEnum.TituloOriginal)
                _dataEvento.Value = null;
            else
                _dataEvento.Value = declaracao.DataFinal;
            // The header line is written before the loop so it always comes before any child line.
            AppendLine(stringBuilder);

            // Each child fills and writes its own line from the same store, so none of them
            // depends on values set on the header.
            foreach (var item in _registroMovimentoDctfs)
                item.Append(stringBuilder);
        }
    }
}
