/*
 * Supplies the lookup table named by Definition.TableName for declaration kinds keyed by
 * TipoDeclaracaoDiefEnum. The constructor hands the base that name and subscribes to
 * OnBeforeLoadValues. The handler then sets InicialValues to three fixed rows: Normal,
 * Substitutiva and Baixa.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.DiefPA.Settings
{
    public class TipoDeclaracaoDief : TableAdapterDomain<TipoDeclaracaoDiefEnum>
    {
        public TipoDeclaracaoDief()
            : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += TipoDeclaracaoDief_OnBeforeLoadValues;
        }

        private void TipoDeclaracaoDief_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // A new list replaces any earlier InicialValues rather than adding to them, so
            // repeated events never duplicate rows.
            base.InicialValues = new List<TableAdapter>()
                {
                    new TipoDeclaracaoDief()
                    {
                        ID = TipoDeclaracaoDiefEnum.Normal,
                        Description = "Normal"
                    },
                    new TipoDeclaracaoDief()
                    {
                        ID = TipoDeclaracaoDiefEnum.Substitutiva,
                        Description = "Substitutiva"
                    },
                    new TipoDeclaracaoDief()
                    {
                        ID = TipoDeclaracaoDiefEnum.Baixa,
                        Description = "Baixa"
                    }
                };
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoDeclaracaoDief";
        }
    }
}
