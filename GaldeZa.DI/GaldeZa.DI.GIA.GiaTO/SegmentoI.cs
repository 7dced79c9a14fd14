using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.Tipos;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class SegmentoI : RegistroGiaTo, IRegistroMovimentoGia
    {
        private readonly IGiaToStore _giaToStore;
        /// <summary>
        /// Static, so one repository instance serves every SegmentoI. It maps a movement's Estado
        /// sigla to the numeric state code used both for grouping and for the UF field.
        /// </summary>
        private static readonly EstadoGiaRepositorio EstadoGiaRepositorio = new EstadoGiaRepositorio();
        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", true, "MMyyyy");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true);

        private readonly NumericoGiaSp _numeroNotaFiscal = new NumericoGiaSp("NumeroNF", 10, true, true);
        private readonly NumericoDataGiaRS _dataNota = new NumericoDataGiaRS("DataNF", true);
        private readonly NumericoCodigoIdentificacaoGiaSp _cnpjRementente = new NumericoCodigoIdentificacaoGiaSp("CNPJ", 14, true);
        private readonly NumericoGiaSp _ufOrigem = new NumericoGiaSp("UF", 2, true, true);

        private readonly NumericoGiaSp _valorUnitario = new NumericoGiaSp("Valor", 14, true, true, 2);
        private readonly NumericoGiaSp _quantidade = new NumericoGiaSp("Qtde", 10, true, true, 2);

        public SegmentoI(IGiaToStore giaToStore) : base("I")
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
            AddField(_numeroNotaFiscal);
            AddField(_dataNota);
            AddField(_cnpjRementente);
            AddField(_ufOrigem);
            AddField(_valorUnitario);
            AddField(_quantidade);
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

            // Grouping runs before the CNAE check, so GetBySigla is called for every movement even
            // when nothing is written. Groups are sorted by state code, which sets the line order.
            var gruposPorUfEstado = movimentos
                .GroupBy(c => new { codigoEstadoGia = EstadoGiaRepositorio.GetBySigla(c.Estado).Codigo})
                .OrderBy(c => c.Key.codigoEstadoGia).ToList();

            if (_giaToStore.CnaeComercioVarejistaCombustivel != entidade.CnaeId) return;
            foreach (var grupos in gruposPorUfEstado)
            {
                // NF number, date and CNPJ come only from the group's first movement. For example,
                // movements A (Qtd 2) and B (Qtd 3) of the same state give one line with A's
                // Serial, DocLanc and Cnpj and a Qtde of 5.
                var movimentoAgrupador = grupos.First();
                _numeroNotaFiscal.Value = movimentoAgrupador.Serial;
                _dataNota.Value = movimentoAgrupador.DocLanc;
                _cnpjRementente.Value = movimentoAgrupador.Cnpj;
                _ufOrigem.Value = grupos.Key.codigoEstadoGia;

                _valorUnitario.Value = grupos.Sum(c => c.ValorUnitario);
                _quantidade.Value = grupos.Sum(c => c.Qtd);

                AppendLine(stringBuilder);
            }
        }
    }
}
