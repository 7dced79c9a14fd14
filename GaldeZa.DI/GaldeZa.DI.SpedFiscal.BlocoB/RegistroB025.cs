/*
 * Writes B025 lines under a parent line from the list of movements that parent passes in. The
 * movements are inner-joined with the store's service items to obtain each item's service code.
 * They are then grouped by ISS rate and service code, and one line of summed amounts is written
 * per group. Only the list overload produces output.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.Contabilizado.Utilities;
using GaldeZa.Tipos;


namespace GaldeZa.DI.SpedFiscal.BlocoB
{
    public class RegistroB025 : Registro, IRegistroMovimentoPai, IRegistroMovimentoFilho
    {
        private readonly Numerico _valoritemDocumento = new Numerico("VL_CONT_P", 18, false, false, 2);
        private readonly Numerico _valorBaseIss = new Numerico("VL_BC_ISS_P", 18, false, false, 2);
        private readonly Numerico _aliqIss = new Numerico("ALIQ_ISS", 18, false, false, 2);
        private readonly Numerico _valorIss = new Numerico("VL_ISS_P", 18, false, false, 2);
        private readonly Numerico _valorIssIsento = new Numerico("VL_ISNT_ISS_P", 18, false, false, 2);
        private readonly NumericoCodigoIdentificacao _codigoServico = new NumericoCodigoIdentificacao("COD_SERV", 4, true);

        private IFiscalStore storeFiscal;

        public RegistroB025(IFiscalStore storeFiscal) : base("B025")
        {
            this.storeFiscal = storeFiscal;
            AddFields();
        }

        private void AddFields()
        {
            AddFieldLayout12();
        }

        private void AddFieldLayout12()
        {
            AddField(_valoritemDocumento);
            AddField(_valorBaseIss);
            AddField(_aliqIss);
            AddField(_valorIss);
            AddField(_valorIssIsento);
            AddField(_codigoServico);
        }
     

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Each distinct combination of rate and service code gets its own line. For example,
            // rows at 5% and 2% under one code give two lines.
            foreach (var group in movimentos
                .Join(storeFiscal.ItensServico, m => m.Item, it => it.Codigo, (m, it) => new { movimento = m, it.CodigoServicoFornecimento })
                .GroupBy(c => new { c.movimento.AliqIssValor, c.CodigoServicoFornecimento }))
            {
                _valoritemDocumento.Value = group.Sum(c => c.movimento.ValorContabil);
                _valorBaseIss.Value = group.Sum(c => c.movimento.ValorBaseIss);
                _aliqIss.Value = group.Key.AliqIssValor;
                _valorIss.Value = group.Sum(c => c.movimento.ValorIss);
                // The exempt amount is the accounting sum minus the ISS base sum, as in the parent
                // B020 line.
                decimal valo = group.Sum(c => c.movimento.ValorContabil) - group.Sum(c => c.movimento.ValorBaseIss);
                _valorIssIsento.Value = valo;
                // The service code is converted to text, and all space characters are removed
                // before it is written.
                _codigoServico.Value = group.Key.CodigoServicoFornecimento.ToString().RemoverTodosOsCaracteresEspacos();
                AppendLine(stringBuilder);
            }
        }

        
        /// <summary>
        /// The generic entry point always throws, so callers must use the overload that takes the
        /// movement list.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotSupportedException();
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
