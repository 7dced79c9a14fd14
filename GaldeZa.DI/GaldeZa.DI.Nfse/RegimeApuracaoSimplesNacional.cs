/*
 * Lookup domain for RegimeApuracaoSimplesNacionalEnum, stored under the class name as table name.
 * The constructor subscribes to OnBeforeLoadValues a handler that sets InicialValues to four rows,
 * NaoInformado first, each a new instance with an ID and a Portuguese description; the copy
 * constructor chains to this() so that handler is attached before CopyBy runs.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Nfse
{
    public class RegimeApuracaoSimplesNacional : TableAdapterDomain<RegimeApuracaoSimplesNacionalEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = nameof(RegimeApuracaoSimplesNacional);
        }
        
        public RegimeApuracaoSimplesNacional() : base(Definition.TableName)
        {
            // Each raise of the event builds a new list, replacing whatever InicialValues held.
            OnBeforeLoadValues += (sender,e) => { InicialValues = new List<TableAdapter>
            {
                new RegimeApuracaoSimplesNacional(){ID = RegimeApuracaoSimplesNacionalEnum.NaoInformado, Description = "Não Informado"},
                new RegimeApuracaoSimplesNacional(){ID = RegimeApuracaoSimplesNacionalEnum.TributosFederaisMunicipalPeloSn, Description = "Tributos federais e municipal pelo SN"},
                new RegimeApuracaoSimplesNacional(){ID = RegimeApuracaoSimplesNacionalEnum.TributosFederaisPeloSnEIssqnPelaNfse, Description = "Tributos federais pelo SN e o ISSQN pela NFS-e"},
                new RegimeApuracaoSimplesNacional(){ID = RegimeApuracaoSimplesNacionalEnum.TributosFederaisMunicipalPelaNfse, Description = "Tributos federais e municipal pela NFS-e"}
            };
            };
        }       


        public RegimeApuracaoSimplesNacional(RegimeApuracaoSimplesNacional regimeApuracaoSimplesNacional) : this()
        {
            CopyBy(regimeApuracaoSimplesNacional);
        }
    }
}
