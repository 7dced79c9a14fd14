/*
 * A top-level record that writes one 1390 line per plant production entry in the fiscal store, but
 * only when the store's Registro1390 flag is true. After each line, every child is given that
 * entry's daily production collection.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.SpedFiscal1390;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1390 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly List<IRegistroFilho> _registrosFilhos;
        private readonly NumericoCodigoIdentificacao _codigoProduto = new NumericoCodigoIdentificacao("COD_PROD", 2, true);

        public Registro1390(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("1390")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;

            registrosFilhos.ForEach(c => Registros.Add(c));

            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoProduto);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // When the flag is false nothing is written, including children, even if
            // ControleDeProducaoDeUsinas holds entries.
            if (_fiscalStore.Registro1390)
            {
                foreach (var producaoUsina in _fiscalStore.ControleDeProducaoDeUsinas)
                {
                    _codigoProduto.Value = producaoUsina.CodProducao;

                    AppendLine(stringBuilder);

                    foreach (var registroFilho in _registrosFilhos)
                    {
                        // Children receive the collection ProducaoDiariaDaUsinas itself, not the
                        // production entry. Registro1310 and Registro1350, by contrast, pass the
                        // single parent object.
                        registroFilho.Append(stringBuilder, producaoUsina.ProducaoDiariaDaUsinas);
                    }
                }
            }
        }
    }
}
