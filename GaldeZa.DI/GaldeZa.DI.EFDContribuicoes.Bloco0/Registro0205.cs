/*
 * Writes 0205 lines recording the earlier descriptions and codes of one item, as a child of the
 * 0200 item line. It looks up the first alteration period whose EntidadeId equals the
 * establishment code. It then writes one line per alteration whose ItemCode equals the item code,
 * with its dates possibly moved back one day.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
	public class Registro0205 : Registro
	{
        private readonly IContribStore _storeContrib;

        private readonly Alpha _descricaoAnterior = new Alpha("DESCR_ANT_ITEM", 240, false, false, null);
        private readonly NumericoData _dataInicio = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);
        private readonly Alpha _codigoAnterior = new Alpha("COD_ANT_ITEM", 60, false, true, null);

        public Registro0205(IContribStore storeContrib) : base("0205")
        {  
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_descricaoAnterior);
            AddField(_dataInicio);
            AddField(_dataFinal);
            AddField(_codigoAnterior);        
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
            // Needs at least two arguments, with an Estabelecimento at index 0 and an ItemContrib
            // at index 1; a missing or wrong-typed one throws.
            var estabelecimento = chaveRegistroSuperior[0] as Estabelecimento ?? throw new Exception("Estabelecimento não passado como parametro");
            var item = chaveRegistroSuperior[1] as ItemContrib ?? throw new Exception("Item não passado como parametro");

            var alteracaoItemPeriodo= this._storeContrib.AlteracaoItemPeriodoList.FirstOrDefault(v => v.EntidadeId == estabelecimento.Codigo);
            // No period for this establishment means no 0205 lines for any of its items.
            if(alteracaoItemPeriodo == null)
            {
                return;
            }
            var alteracaoItemList = alteracaoItemPeriodo.Items.Where(v => v.ItemCode == item.Item);
            foreach (var alterarItem in alteracaoItemList)
            {
                
                // A date whose day equals the store's DataFinal day is moved back one day and
                // keeps its time of day. With DataFinal on day 30, an alteration starting on day
                // 30 is written as day 29, while day 29 stays day 29.
                DateTime dataInicio = alterarItem.DataInicial.Date == _storeContrib.DataFinal.Date ? alterarItem.DataInicial.AddDays(-1) : alterarItem.DataInicial;
                DateTime dataFim = alterarItem.DataFinal.Date == _storeContrib.DataFinal.Date ? alterarItem.DataFinal.AddDays(-1) : alterarItem.DataFinal;

                _descricaoAnterior.Value = alterarItem.DescricaoAnterior;
                _dataInicio.Value = dataInicio;
                _dataFinal.Value = dataFim;
                _codigoAnterior.Value = alterarItem.CodigoAnterior;
                AppendLine(stringBuilder);
            }
		}        
    }
}
