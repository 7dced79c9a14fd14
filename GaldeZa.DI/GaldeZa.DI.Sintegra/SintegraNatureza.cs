/*
 * Lookup table of SintegraNaturezaEnum values, stored under "SintegraNaturezaEnum". It is seeded
 * on OnBeforeLoadValues with three scopes of the operations a file reports.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Sintegra
{
    public class SintegraNatureza : TableAdapterDomain<SintegraNaturezaEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "SintegraNaturezaEnum";
        }

        public SintegraNatureza() : base(Definition.TableName)
        {
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            // Three entries: interstate with tax substitution only, interstate with or without it,
            // and all of the informant's operations.
            InicialValues = new List<TableAdapter>
            {
                new SintegraNatureza()
                {
                    ID = SintegraNaturezaEnum.InterestaduaisSujeitas,
                    Description =
                        "Interestaduais - somente operações sujeitas ao regime da Substituição Tributária"
                },
                new SintegraNatureza()
                {
                    ID = SintegraNaturezaEnum.InterestaduaisOperacoes, 
                    Description = "Interestaduais - operações com ou sem Substituição Tributária"
                },
                new SintegraNatureza()
                {
                    ID = SintegraNaturezaEnum.Totalidade,
                    Description = "Totalidade das operações do informante"
                }
            };
        }
    }
}
