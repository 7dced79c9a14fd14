/*
 * Defines two lookup domains, LayoutVersion and MetodoDeEnvio, each a TableAdapterDomain keyed by
 * its own enum and stored under its class name as table name. Each parameterless constructor
 * subscribes an OnBeforeLoadValues handler that sets InicialValues to seed rows pairing enum
 * values with Portuguese descriptions. Each copy constructor chains to this() first, so the
 * handler is attached before CopyBy runs.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Nfse
{
    public class LayoutVersion : TableAdapterDomain<LayoutVersionEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = nameof(LayoutVersion);
        }
        
        public LayoutVersion() : base(Definition.TableName)
        {
            // The list is built anew on every raise of the event, replacing whatever InicialValues
            // held; MetodoDeEnvio below follows the same pattern with two rows.
            OnBeforeLoadValues += (sender,e) => { InicialValues = new List<TableAdapter>
            {
                new LayoutVersion(){ID = LayoutVersionEnum.NaoInformado, Description = "Não informado"},
                new LayoutVersion(){ID = LayoutVersionEnum.Versao1, Description = "Layout Versão 1.0"},
                new LayoutVersion(){ID = LayoutVersionEnum.Versao2006, Description = "Layout Versão Versão 2.0.0.6 - 25/06/2018"}
            };
            };
        }       


        public LayoutVersion(LayoutVersion pLayoutVersionEnum) : this()
        {
            CopyBy(pLayoutVersionEnum);
        }
    }

    public class MetodoDeEnvio : TableAdapterDomain<MetodoDeEnvioEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = nameof(MetodoDeEnvio);
        }
        
        public MetodoDeEnvio() : base(Definition.TableName)
        {
            OnBeforeLoadValues += (sender,e) => { InicialValues = new List<TableAdapter>
            {
                new MetodoDeEnvio(){ID = MetodoDeEnvioEnum.Sincrono, Description = "Síncrono"},
                new MetodoDeEnvio(){ID = MetodoDeEnvioEnum.Assincrono, Description = "Assíncrono"}
            };
            };
        }       


        public MetodoDeEnvio(MetodoDeEnvio metodoDeEnvio) : this()
        {
            CopyBy(metodoDeEnvio);
        }
    }
}
