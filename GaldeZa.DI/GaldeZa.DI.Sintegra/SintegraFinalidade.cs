/*
 * Lookup table of SintegraFinalidadeEnum values, stored under the table name
 * "SintegraFinalidadeEnum". It is seeded on OnBeforeLoadValues with the purposes a submitted file
 * can have: normal, total rectification, additive rectification, and undoing operations that did
 * not take place.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Sintegra
{
    public class SintegraFinalidade : TableAdapterDomain<SintegraFinalidadeEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "SintegraFinalidadeEnum";
        }

        public SintegraFinalidade() : base(Definition.TableName)
        {
            OnBeforeLoadValues += Sintegra1012_OnBeforeLoadValues;

        }

        private void Sintegra1012_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Replaces InicialValues with four entries on each event. The longer descriptions
            // explain how each rectification kind relates to files already submitted.
            InicialValues = new List<TableAdapter>
            {
                new SintegraFinalidade() {ID = SintegraFinalidadeEnum.Normal, Description = "Normal"},
                new SintegraFinalidade()
                {
                    ID = SintegraFinalidadeEnum.RetificacaoTotal, 
                    Description =
                        "Retificação total de arquivo: substituição total de informações prestadas pelo contribuinte referentes a este período"
                },
                new SintegraFinalidade()
                {
                    ID = SintegraFinalidadeEnum.RetificacaoAditiva, 
                    Description =
                        "Retificação aditiva de arquivo: acréscimo de informação não incluída em arquivos já apresentados"
                },
                new SintegraFinalidade()
                {
                    ID = SintegraFinalidadeEnum.Desfazimento,
                    Description = "Desfazimento: arquivo de informação referente a operações/prestações não efetivadas."
                }
            };
        }
    }
}
