/*
 * Lookup domain for the submission environment. When OnBeforeLoadValues is raised, the handler
 * replaces InicialValues with just two entries, Ratification (Homologação) and Production
 * (Produção), and no None entry. The copy constructor chains to this() before CopyBy, so each
 * instance subscribes once.
 */
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    public class EnvironmentInv : TableAdapterDomain<EnvironmentInvEnum>
    {
        public EnvironmentInv() : base(Definition.TableName)
        {
            OnBeforeLoadValues += ProcessEnviroment_OnBeforeLoadValues;
        }

        private void ProcessEnviroment_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Rebuilt on every raise. Both entries are EnvironmentInv instances stored through the
            // TableAdapter base type.
            InicialValues = new System.Collections.Generic.List<TableAdapter>()
            {
                new EnvironmentInv {ID = EnvironmentInvEnum.Ratification, Description = "Homologação"},
                new EnvironmentInv {ID = EnvironmentInvEnum.Production, Description = "Produção"},
            };
        }

        public EnvironmentInv(EnvironmentInv envineromentInv) : this()
        {
            CopyBy(envineromentInv);
        }

        #region NESTED TYPES

        public struct Definition
        {
            public static readonly string TableName = "EnvironmentInv";
        }

        #endregion NESTED TYPES
    }
}
