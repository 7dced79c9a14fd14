/*
 * Writes the GIA-TO segment "H" line for fuel tank stock. Append fills the header fields from the
 * shared IGiaToStore. It writes a single line only when the entity's CnaeId equals the store's
 * CnaeComercioVarejistaCombustivel. Tank number, product code and quantity are always written as
 * zero. The parameterless Append override throws.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class SegmentoH : RegistroGiaTo, IRegistroMovimentoGia
    {
        private readonly IGiaToStore _giaToStore;

        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9, false);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2, false);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);
        private readonly NumericoGiaSp _numeroTanqueCombust = new NumericoGiaSp("NumeroTanque", 4, true, true, 2);
        private readonly NumericoGiaSp _codProdArmazenadoTanque = new NumericoGiaSp("Cod", 10, true, true, 2);
        private readonly NumericoGiaSp _quantidade = new NumericoGiaSp("Qtde", 10, true, true, 2);

        public SegmentoH(IGiaToStore giaToStore) : base("H")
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
            AddField(_numeroTanqueCombust);
            AddField(_codProdArmazenadoTanque);
            AddField(_quantidade);
        }

        /// <summary>
        /// Not supported; use the overload that takes movements.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _giaToStore.Entidade;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = string.Empty;
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            _retificacao.Value = 0m;

            // An entity whose CnaeId differs from the fuel-retail CNAE held by the store gets no H
            // line; only the header fields are set.
            if (_giaToStore.CnaeComercioVarejistaCombustivel != entidade.CnaeId)
            {
                return;
            }

            // The tank fields are fixed zeros, so the single line carries no tank data.
            _numeroTanqueCombust.Value = 0m;
            _codProdArmazenadoTanque.Value = 0m;
            _quantidade.Value = 0m;

            AppendLine(stringBuilder);
        }
    }
}
