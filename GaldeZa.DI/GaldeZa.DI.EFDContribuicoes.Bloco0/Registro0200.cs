/*
 * Writes a 0200 item line for each store item tied to the establishment. Right after each item
 * line, every child record passed to the constructor writes its own lines for that item. Append
 * writes nothing when the store combines IncidenciaTributariaEnum.Cumulativo,
 * RegimeCumulativoEnum.CaixaConsolidada and IndicadorComposicaoReceitaEnum.Clientes. SetItem
 * copies one item into the shared fields and AppendLine writes them. The children receive the
 * establishment and the item as their first two arguments, which Registro0205, 0206 and 0208 read
 * by position.
 */
using Obberel.DI.B1.Itens;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
	public class Registro0200 : Registro
	{
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Child records run in list order after each item line; the same list is also handed to
        /// AddRecords in the constructor.
        /// </summary>
        private readonly List<IRegistro> _registroItems;

        private readonly Alpha _codigo = new Alpha("COD_ITEM", 60, false, true, null);
        private readonly Alpha _descricao = new Alpha("DESCR_ITEM", 255, false, true, null);
        private readonly Alpha _codigoBarras = new Alpha("COD_BARRA", 255, false, false, null);
        private readonly Alpha _codigoAnterior = new Alpha("COD_ANT_ITEM", 60, false, false, null);
        private readonly Alpha _unidade = new Alpha("UNID_INV", 6, false, false, null);  
        private readonly NumericoCodigoIdentificacao _tipoItem = new NumericoCodigoIdentificacao("TIPO_ITEM", 2, true);
        private readonly Alpha _ncm = new Alpha("COD_NCM", 8, false, false, null);      
        private readonly Alpha _codigoExIpi = new Alpha("EX_IPI", 3, false, false, null);
        private readonly NumericoCodigoIdentificacao _generoItem = new NumericoCodigoIdentificacao("COD_GEN", 2, false);
        private readonly Alpha _codigoServico = new Alpha("COD_LST", 5, false, false, null);
        private readonly Numerico _aliquotaIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);

        public Registro0200(IContribStore storeContrib, List<IRegistro> registros) : base("0200")
		{
            _storeContrib = storeContrib;
            _registroItems = registros;
            AddFields();
            AddRecords(registros.ToList());
		}
		private void AddFields()
		{
            AddField(_codigo);        
			AddField(_descricao);            
			AddField(_codigoBarras);           
			AddField(_codigoAnterior);            
			AddField(_unidade);   			
			AddField(_tipoItem);            
			AddField(_ncm);			
			AddField(_codigoExIpi);
            AddField(_generoItem);
            AddField(_codigoServico);
            AddField(_aliquotaIcms);
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
            // All three conditions must hold to skip the whole record; any other combination goes
            // on to write items.
            bool PisCofinsExcetoClientes =
                _storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo
                && _storeContrib.IndicadorRegimeCumulativo ==
                RegimeCumulativoEnum.CaixaConsolidada 
                && _storeContrib.IndicadorComposicaoReceita == IndicadorComposicaoReceitaEnum.Clientes;

            if (PisCofinsExcetoClientes)
            {
                return;
            }

            var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();

            var computador = estabelecimento.Codigo.PrefixoComUsuarioEMaquina();

            // Items are matched on the key derived from the establishment code, the same way the
            // 0150 movement participants are.
            List<ItemContrib> movimentosItens = _storeContrib.Items.Where(c => c.Computador == computador).ToList();

            foreach (var item in movimentosItens)
            {
                SetItem(item);
                AppendLine(stringBuilder);

                foreach (var registroItem in _registroItems)
                {
                    // Argument order matters: the children cast index 0 to Estabelecimento and
                    // index 1 to ItemContrib, and throw when either cast fails.
                    registroItem.Append(stringBuilder, estabelecimento, item);
                }
            }
        }

        private void SetItem(ItemContrib item)
        {
            _codigo.Value = item.Item;
            _descricao.Value = item.Descricao.NoAccents();
            _codigoBarras.Value = item.CodBarras;            
            _unidade.Value = item.Unidade;
            _tipoItem.Value = item.TipoItem;
            // The null-conditional keeps a missing NCM as null instead of calling
            // RemoverFormatacao on it.
            _ncm.Value = item.Ncm?.RemoverFormatacao();
            _codigoExIpi.Value = item.ExIPI;
            _generoItem.Value = item.CodGenero;
			// A null or empty service code is written as an empty string, never as null.
			var codigoServico = !string.IsNullOrEmpty(item.CodigoServicoFornecimento) ? item.CodigoServicoFornecimento : string.Empty;
            _codigoServico.Value = codigoServico;
            // A zero rate is passed as null instead of 0; the cast to object lets the conditional
            // hold both a number and null.
            _aliquotaIcms.Value = item.AliqICMS == 0 ? null : (object)item.AliqICMS;
        }
    }
}
