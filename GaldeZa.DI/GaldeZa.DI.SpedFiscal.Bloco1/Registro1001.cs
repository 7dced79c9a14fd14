/*
 * Writes the 1001 opening record of Bloco 1 and then the records beneath it. Append emits the
 * opening line with a movement indicator of 0 and then asks each entry of the inherited Registros
 * collection to append itself, in list order. AddChieldRecords builds the child tree: 1010; 1100
 * with nested 1105 and 1110; 1200 with 1210; 1390 with 1391; 1700 with 1710; then 1400 and 1600;
 * and finally 1900 with its children 1910 to 1926. The fiscal store goes to every record except
 * 1710.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1001 : RegistroAbertura
    {
        private readonly IFiscalStore _fiscalStore;

        public Registro1001(IFiscalStore fiscalStore) : base("1001")
        {
            _fiscalStore = fiscalStore;
        }
        /// <summary>
        /// The AddRecord calls set the order in which the records are registered, and the nested
        /// lists set the order of grandchildren inside each parent.
        /// </summary>
        private void AddChieldRecords()
        {
            var registro1010 = new Registro1010(_fiscalStore);
            AddRecord(registro1010);


            //Declaração de exportação
            var registro1100 = new Registro1100(_fiscalStore, new List<IRegistroFilho>
            {
                new Registro1105(_fiscalStore, new List<IRegistroFilho>
                {
                    new Registro1110(_fiscalStore)
                })

            });
            AddRecord(registro1100);

            var registro1200 = new Registro1200(_fiscalStore, new List<IRegistroFilho>
            {
                new Registro1210(_fiscalStore)
            });
            AddRecord(registro1200);



            var registro1390 = new Registro1390(_fiscalStore, new List<IRegistroFilho>
            {
                new Registro1391(_fiscalStore)
            });
            AddRecord(registro1390);


            var registro1700 = new Registro1700(_fiscalStore, new List<IRegistroFilho>
            {
                new Registro1710()
            });
            AddRecord(registro1700);

            //VALORES AGREGADOS
            var registro1400 = new Registro1400(_fiscalStore);
            AddRecord(registro1400);

            //Controle e Movimentaçăo de Cartőes Crédito e/ou Débito
            var registro1600 = new Registro1600(_fiscalStore);
            AddRecord(registro1600);

            var registro1900 = new Registro1900(_fiscalStore, new List<IRegistroFilho>
            {
                new Registro1910(_fiscalStore),
                new Registro1920(_fiscalStore),
                new Registro1921(_fiscalStore),
                new Registro1925(_fiscalStore),
                new Registro1926(_fiscalStore),
            });
            AddRecord(registro1900);

        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)

        {
            // The opening line is written before any child, with the movement indicator fixed at 0
            // whatever the children contain.
            AppendLineIndicadorMovimento(stringBuilder, 0);
            foreach (var registro in Registros)
            {
                // No parent key is passed here, so each child gets an empty params array.
                registro.Append(stringBuilder);
            }
        }
    }
}
