/*
 * Builds the record passed "G" to its base, from an injected IGiaToStore. The constructor keeps
 * the store and registers eleven fields in a fixed sequence. Append then fills the header fields
 * from the store's Entidade and DataReferencia. It writes a line only when the entity's CnaeId
 * equals CnaeComercioVarejistaCombustivel, with every later field set to zero. The overload taking
 * a movement list forwards to that same Append.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class SegmentoG : RegistroGiaTo, IRegistroMovimentoGia
    {
        private readonly IGiaToStore _giaToStore;

        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9, false);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2, false);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);
        private readonly AlphaGiaSp _numeroSerieBomba = new AlphaGiaSp("Numero", 20, false);
        private readonly AlphaGiaSp _numeroBico = new AlphaGiaSp("Bico", 2, false);
        private readonly AlphaGiaSp _codProduto = new AlphaGiaSp("CodProduto", 10, false);
        private readonly AlphaGiaSp _encerranteInicial = new AlphaGiaSp("EncerranteIni", 10, false);
        private readonly AlphaGiaSp _encerranteFinal = new AlphaGiaSp("EncerranteFin", 10, false);
        private readonly AlphaGiaSp _volumeSemIntervencao = new AlphaGiaSp("VolSemInte", 10, false);
        private readonly AlphaGiaSp _volumeComIntervencao = new AlphaGiaSp("VolComInte", 10, false);

        public SegmentoG(IGiaToStore giaToStore) : base("G")
        {
            _giaToStore = giaToStore;
            // Fields are registered once here, so each Append call only reassigns values on these
            // same instances.
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_vazio);
            AddField(_peridoReferencia);
            AddField(_retificacao);
            AddField(_numeroSerieBomba);
            AddField(_numeroBico);
            AddField(_codProduto);
            AddField(_encerranteInicial);
            AddField(_encerranteFinal);
            AddField(_volumeSemIntervencao);
            AddField(_volumeComIntervencao);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var entidade = _giaToStore.Entidade;

            // NoSimbols is applied to IE before it is stored in the nine-character field.
            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = string.Empty;
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            _retificacao.Value = 0m;

            // On a mismatch the method returns before AppendLine, so nothing is written, though
            // the four header fields keep the values just set.
            if (_giaToStore.CnaeComercioVarejistaCombustivel != entidade.CnaeId)
            {
                return;
            }

            // For a matching CNAE each remaining field receives 0m, so the line carries no data
            // taken from movements.
            _numeroSerieBomba.Value = 0m;
            _numeroBico.Value = 0m;
            _codProduto.Value = 0m;
            _encerranteInicial.Value = 0m;
            _encerranteFinal.Value = 0m;
            _volumeSemIntervencao.Value = 0m;
            _volumeComIntervencao.Value = 0m;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// movimentos is not read, so the output depends only on the store.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            Append(stringBuilder);
        }
    }
}
