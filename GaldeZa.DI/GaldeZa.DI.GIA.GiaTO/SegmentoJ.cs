/*
 * Writes the J segment of the GIA-TO output: at most one line, carrying the entity's IE, the
 * reference period, a zero retification value and the TARE number and due date held by the store.
 * Nothing is written when the store's NumeroTare is empty.
 */
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.Tipos;
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class SegmentoJ : RegistroGiaTo, IRegistroMovimentoGia
    {
        private readonly IGiaToStore _giaToStore;
        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", true, "MMyyyy");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true);
        private readonly AlphaGiaSp _numeroTare = new AlphaGiaSp("Tare", 20);
        private readonly NumericoDataGiaRS _dataVencimentoTare = new NumericoDataGiaRS("DATA", true);

        public SegmentoJ(IGiaToStore giaToStore) : base("J")
        {
            _giaToStore = giaToStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_vazio);
            AddField(_peridoReferencia);
            AddField(_retificacao);
            AddField(_numeroTare);
            AddField(_dataVencimentoTare);
        }
        /// <summary>
        /// Output only comes from the overload that takes movements; this one throws
        /// NotSupportedException.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _giaToStore.Entidade;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = string.Empty;
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            _retificacao.Value = 0m;

            // The header fields are assigned before this check, so they are set even when the
            // method returns without writing a line.
            if (_giaToStore.NumeroTare.IsEmpty()) return;

            _numeroTare.Value = _giaToStore.NumeroTare;
            _dataVencimentoTare.Value =_giaToStore.DataVencimentoTare;

            // Writes a single line per call, so calling Append twice writes the same TARE line
            // twice.
            AppendLine(stringBuilder);
        }
    }
}
