/*
 * Writes 0205 lines that record earlier descriptions or codes of an item, called once per item by
 * a parent such as Registro0200 through IRegistroItem. Each line's fields are filled from one
 * change entry and then written with AppendLine.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.Services.Interfaces.Sped;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    public class Registro0205 : Registro, IRegistroItem
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _descricaoAnterior
            = new Alpha("DESCR_ANT_ITEM", 240, false);
        private readonly NumericoData _dataInicio
            = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal
            = new NumericoData("DT_FIN", true);
        private readonly Alpha _codigoAnterior
            = new Alpha("COD_ANT_ITEM", 60, false, true);

        public Registro0205(IContribStore storeContrib)
            : base("0205")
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
            AppendLine(stringBuilder);
        }
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento, Item item)
        {
            // Only the first change set whose EntidadeId equals the establishment code is used. If
            // several match, the later ones are ignored.
            var alteracaoItemPeriodo = _storeContrib.AlteracaoItemPeriodoList
                .FirstOrDefault(v => v.EntidadeId == estabelecimento.Codigo);
            // With no change set for the establishment, the item gets no 0205 lines.
            if (alteracaoItemPeriodo == null)
                return;
            // An item with several matching change entries gets one line per entry, in list order.
            var itens = alteracaoItemPeriodo.Items.Where(v => v.ItemCode == item.Codigo).ToList();
            foreach (var alteracao in itens)
            {
                _descricaoAnterior.Value = alteracao.DescricaoAnterior;
                _dataInicio.Value = alteracao.DataInicial;
                _dataFinal.Value = alteracao.DataFinal;
                _codigoAnterior.Value = alteracao.CodigoAnterior;
                AppendLine(stringBuilder);
            }
        }
    }
}
