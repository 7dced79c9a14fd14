/*
 * Writes the C190 lines of one establishment and drives their child records. Movements are
 * filtered to that establishment, model "55", credit entries with PIS or COFINS and situation
 * "00", then grouped by item so each item gives one line followed by the child records' lines for
 * that item's movements. Callers enter through Append(builder, estabelecimento), which stores the
 * establishment before the override runs. The field objects are shared and overwritten for every
 * line, so values from one item never reach the next.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos;
using GaldeZa.Dominio.Extentions;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using Item = GaldeZa.DI.Sped.Item;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    /// <summary>
    /// Registro C190: CONSOLIDAÇÃO DE NOTAS FISCAIS ELETRÔNICAS (CÓDIGO 55) – OPERAÇÕES DE AQUISIÇÃO COM DIREITO A CRÉDITO
    /// </summary>
    public class RegistroC190 : Sped.Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private Estabelecimento _estabelecimento;
        /// <summary>
        /// Child records that receive each item group's movements. They are also registered through
        /// AddRecords in the constructor.
        /// </summary>
        private readonly List<IRegistroMovimentoFilho> _registroMovimentos;
        private readonly Alpha _codigoModelo = new Alpha( "COD_MOD", 2, false, true, "55" );
        private readonly NumericoData _dataEmissaoInicial = new NumericoData("DT_REF_INI");
        private readonly NumericoData _dataEmissaoFinal = new NumericoData( "DT_REF_FIN" );
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, true);
        private readonly NumericoCodigoIdentificacao _codigoNcm = new NumericoCodigoIdentificacao( "COD_NCM", 8, false );
        private readonly NumericoCodigoIdentificacao _codigoIncidenciaIpi = new NumericoCodigoIdentificacao( "EX_IPI", 3, false );
        private readonly Numerico _valorTotalItem = new Numerico( "VL_TOT_ITEM", 19, true, false, 2 );

        public RegistroC190(IContribStore storeContrib, List<IRegistroMovimentoFilho> registroMovimentos) : base("C190")
        {
            _registroMovimentos = registroMovimentos;
            _storeContrib = storeContrib;
            AddRecords( registroMovimentos.ToList<IRegistro>() );
            AddFields();
        }

        private void AddFields()
        {
            AddField( _codigoModelo );
            AddField( _dataEmissaoInicial );
            AddField( _dataEmissaoFinal );
            AddField( _codigoItem );
            AddField( _codigoNcm );
            AddField( _codigoIncidenciaIpi );
            AddField( _valorTotalItem );

        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // If this list is empty, no C190 line and no child line is written for the
            // establishment.
            var moviemntos = _storeContrib.Movimentos.SomenteEstabelecimento( _estabelecimento )
                .SomenteModelos( "55" )
                .SomenteCredito()
                .SomenteComPisOuCofins()
                .SomenteSituacoes("00")
                .ToList();

            if(moviemntos.IsEmpty())
            {
                return;
            }

            // The date range is taken over all filtered movements, not per item, so every C190
            // line of the establishment carries the same DT_REF_INI and DT_REF_FIN.
            _dataEmissaoInicial.Value = moviemntos.Min( c => c.DocLanc );
            _dataEmissaoFinal.Value = moviemntos.Max( c => c.DocLanc );

            // Example: movements for items A, A and B give two lines. The A line's VL_TOT_ITEM is
            // the sum of both A movements.
            foreach(var movimento in moviemntos.GroupBy( c => new { Item = c.Item} ))
            {
                // The item is matched by code and establishment. When none is found, an empty Item
                // supplies the NCM and EX_IPI values.
                var item = _storeContrib.Items.FirstOrDefault( c => c.Codigo == movimento.Key.Item && c.EstabelecimentoId == _estabelecimento.Codigo) ?? new Item();

                _codigoItem.Value = movimento.Key.Item;
                _codigoNcm.Value = item.CodigoNcm;
                _codigoIncidenciaIpi.Value = item.CodigoExIpi;
                _valorTotalItem.Value = movimento.Sum( c => c.ValorContabil );

                AppendLine( stringBuilder );
                // The group is materialized once, so every child record gets the same list.
                var movs = movimento.ToList();
                foreach(var registro in _registroMovimentos)
                {
                    registro.Append( stringBuilder, movs );
                }
            }
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append( stringBuilder );
        }
    }
}
