/*
 * Writes D110 item lines for the movimentos of one D100 group, keeping only outbound movimentos of
 * model 07 and numbering them from 1 in the order they arrive. Each line takes the item code from
 * the store's block K items and the movimento's accounting value, with VL_OUT always zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD110 : Registro, IRegistroMovimentoFilho
    {
        private static readonly string[] ModeloD110 = { "07" };

        private readonly NumericoCodigoIdentificacao _numeroItem = new NumericoCodigoIdentificacao("NUM_ITEM", 3, false);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _valorServico = new Numerico("VL_SERV", 18, false, false, 2);
        private readonly Numerico _valorOutras = new Numerico("VL_OUT", 18, false, false, 2);


        private readonly IFiscalStore _fiscalStore;

        public RegistroD110(IFiscalStore fiscalStore) : base("D110")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroItem);
            AddField(_codigoItem);
            AddField(_valorServico);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new NotImplementedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The sequence restarts at 1 on every call, so numbering is per group, e.g. three
            // matching movimentos give 1, 2 and 3.
            var sequencia = 1;

            foreach (var movimento in movimentos.SomenteSaidas().SomenteModelos(ModeloD110).ToList())
            {
                // SingleOrDefault throws if two block K items share the code; when none matches,
                // an empty Item is used instead of null.
                var item = _fiscalStore.ItemsDoBlocoK.SingleOrDefault(c => c.Codigo == movimento.Item) ?? new Item();

                _numeroItem.Value = sequencia;
                _codigoItem.Value = item.Codigo;
                _valorServico.Value = movimento.ValorContabil;
                _valorOutras.Value = 0m;

                AppendLine(stringBuilder);

                sequencia++;
            }
        }
    }
}
