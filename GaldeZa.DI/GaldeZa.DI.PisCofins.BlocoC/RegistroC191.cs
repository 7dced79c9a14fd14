/*
 * Writes PIS detail lines for the movements a parent record hands over through Append(builder,
 * movimentos), which stores the list and then calls the override. Only movements with PIS and a
 * ValorContabil above zero are kept. They are grouped by participant document, CST, CFOP, account
 * code and PIS rate, and each group gives one line with summed amounts. The override reads
 * _movimentos, so it depends on the list overload having run first.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos;
using GaldeZa.Dominio.Extentions;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    /// <summary>
    /// Registro C191: INFORMAÇÕES DO PIS/PASEP
    /// </summary>
    public class RegistroC191 : Sped.Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Replaced on each call from the parent and read by the override.
        /// </summary>
        private List<Movimento> _movimentos;
        private readonly Alpha _cnpjCpf = new Alpha( "CNPJ_CPF_PART", 14 );
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao( "CST_PIS", 2, true );
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao( "CFOP", 4, true );
        private readonly Numerico _valorItem = new Numerico( "VL_ITEM", 19, true, false, 2 );
        private readonly Numerico _valorDesconto = new Numerico( "VL_DESC", 19, false, false, 2 );
        private readonly Numerico _valorBasePis = new Numerico( "VL_BC_PIS", 19, false, false, 2 );
        private readonly Numerico _aliqPis = new Numerico( "ALIQ_PIS", 8, false, false, 4 );
        private readonly Numerico _quantidadeBasePis = new Numerico( "QUANT_BC_PIS", 19, false, false, 3 );
        private readonly Numerico _quantidadeAliquotaPis = new Numerico( "ALIQ_PIS_QUANT", 19, false, false, 4 );
        private readonly Numerico _valorPis = new Numerico( "VL_PIS", 19, false, false, 2 );
        private readonly Alpha _codigoContaContabil = new Alpha( "COD_CTA" , 60 );

        public RegistroC191() : base( "C191" )
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField( _cnpjCpf );
            AddField( _cstPis );
            AddField( _cfop );
            AddField( _valorItem );
            AddField( _valorDesconto );
            AddField( _valorBasePis );
            AddField( _aliqPis );
            AddField( _quantidadeBasePis );
            AddField( _quantidadeAliquotaPis );
            AddField( _valorPis );
            AddField( _codigoContaContabil );

        }

        public override void Append( IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // The document is the CNPJ, or the CPF when the CNPJ is blank. Example: two movements
            // with the same CNPJ, CST, CFOP, account and rate, valued 100 and 50, give one line
            // with VL_ITEM 150.
            foreach(var movimento in _movimentos.SomenteComPis().SomenteComValorContabilMaiorQueZero().GroupBy(c => new {cnpjCpf = string.IsNullOrWhiteSpace(c.Cnpj )
                                                                                ? c.Cpf
                                                                                : c.Cnpj, c.CstPis, c.Cfop,  c.AccountCode, c.AliqPis}))

            {
                // A null document becomes empty, then OnlyNumbers keeps only the digits.
                var documento = (movimento.Key.cnpjCpf ?? string.Empty).OnlyNumbers();
                // A document with fewer than 14 digits, an empty one included, gets field length
                // 11. Otherwise the length is 14.
                _cnpjCpf.Length = (documento.Length < 14) ? (short) 11 : (short) 14;
                _cnpjCpf.Value = documento;
                _cstPis.Value = movimento.Key.CstPis;
                _cfop.Value = movimento.Key.Cfop;
                _codigoContaContabil.Value = movimento.Key.AccountCode;
                _aliqPis.Value = movimento.Key.AliqPis;
                _valorItem.Value = movimento.Sum( c => c.ValorContabil );
                _valorDesconto.Value = movimento.Sum( c => c.DescontoTotalLinha );
                _valorBasePis.Value = movimento.Sum( c => c.BasePis );
                _valorPis.Value = movimento.Sum( c => c.ValorPis );
                // The quantity fields are set to null on every line, so rate-based lines never
                // carry quantity values.
                _quantidadeBasePis.Value = null;
                _quantidadeAliquotaPis.Value = null;

                AppendLine( stringBuilder );

            }

        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append( stringBuilder );
        }
    }
}
