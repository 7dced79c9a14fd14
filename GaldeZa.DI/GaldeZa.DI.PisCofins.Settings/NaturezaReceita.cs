/*
 * Domain table NaturezaReceita with two fixed rows, non-cumulative and cumulative revenue, each
 * pairing a NaturezaReceitaEnum member with its description constant. The handler hooked to
 * OnBeforeLoadValues in the constructor is what supplies these rows as InicialValues.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class NaturezaReceita : TableAdapterDomain<NaturezaReceitaEnum>
    {
        public const string ReceitaNaturezaNaoCumulativa = "Receita de Natureza Não Cumulativa";
        public const string ReceitaNaturezaCumulativa = "Receita de Natureza Cumulativa";

        public NaturezaReceita() : base(Definition.TableName)
        {
            OnBeforeLoadValues += NaturezaReceitaEnum_OnBeforeLoadValues;            
        }

        /// <summary>
        /// Builds the list fresh on each call, with the non-cumulative row first, so a repeated
        /// raise still leaves exactly two rows.
        /// </summary>
        private void NaturezaReceitaEnum_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new NaturezaReceita()
                {
                    ID = NaturezaReceitaEnum.ReceitaNaturezaNaoCumulativa,
                    Description = ReceitaNaturezaNaoCumulativa
                },
                new NaturezaReceita()
                {
                    ID = NaturezaReceitaEnum.ReceitaNaturezaCumulativa,
                    Description = ReceitaNaturezaCumulativa
                },
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "NaturezaReceita";
        }
    }
}
