/*
 * Writes the GIA-TO segment O lines for internal entries whose ICMS CST is in CstDiferimento, one
 * line per supplier note. The movements passed in are filtered and grouped by state, supplier
 * registration and serial, and each group's book values are summed into the note amount. Header
 * fields and the fixed domicile "A" are set before the loop and reused. Registration, note number
 * and amount are overwritten for each group.
 */
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaTO
{
    /// <summary>
    /// Segmento O - Registro de Entrada com Substituição Tributária – Operações com CFOPs 1113/2113/1114/2114
    /// Este registro deverá forncecer as informaçõesacerca das operações não tributadas praticadas pelo
    /// estabelecimento segregadas por número de Inscrição dos seus fornecedores e, separadamenteno
    /// numero de cada nota fiscal emitida pelo seu fornecedor.
    /// </summary>
    public class SegmentoO : RegistroGiaTo, IRegistroMovimentoGia
    {
        private readonly IGiaToStore _giaToStore;

        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", true, "MMyyyy");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);

        private readonly NumericoGiaSp _numeroInscricao = new NumericoGiaSp("Inscricao", 9, true, true, 0);
        private readonly AlphaGiaSp _domicilioFiscal = new AlphaGiaSp("Domicilo", 1);
        private readonly NumericoGiaSp _numeroNf = new NumericoGiaSp("NumeroNF", 7, true, true, 0);
        private readonly NumericoGiaSp _valorNota = new NumericoGiaSp("ValorNota", 14, true, true, 2);

        public SegmentoO(IGiaToStore giaToStore) : base("O")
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

            AddField(_numeroInscricao);
            AddField(_domicilioFiscal);
            AddField(_numeroNf);
            AddField(_valorNota);
        }

        /// <summary>
        /// Throws, so only the overload that takes the movement list produces lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            var entidade = _giaToStore.Entidade;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = "";
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            _retificacao.Value = 0m;

            _domicilioFiscal.Value = "A";

            // Estado is part of the key but is not written, so the same registration and serial
            // under two states produce two lines with identical identifiers.
            var ente = movimentos
                .SomenteEntradasInternas()
                .SomenteComCstIcms(CstDiferimento)
                .GroupBy(c => new { Estado = c.Estado, InscrEstadual = c.InscrEstadual, Serial = c.Serial })
                .ToList();

            foreach (var mes in ente)
            {
                _numeroInscricao.Value = mes.Key.InscrEstadual;
                // The serial fills the seven-position note-number field.
                _numeroNf.Value = mes.Key.Serial;
                // Several movements on one note add up: items of 40 and 60 on serial 123 give a
                // single line of 100.
                _valorNota.Value = mes.Sum(c => c.ValorContabil);
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Holds the same CST values as segment N's list, but as a separate public array.
        /// </summary>
        public static string[] CstDiferimento = new[]
        {
            "0.51",
            "1.51",
            "2.51"
        };
    }

}
