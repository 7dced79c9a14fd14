/*
 * Builds, once at construction, the record list for the DES file from the store's declaration
 * type. Taken services produce a header record with one detail child, provided services produce
 * the same pair with different flags, and the combined type produces both pairs. Any other type
 * produces no records. The store is handed to every header and detail, so all of them read from
 * the same instance that DesScArquivo later loads.
 */
using System.Collections.Generic;
using GaldeZa.DI.DES.DESBlumenauSC.Registros;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DES.DESBlumenauSC.Configuracao
{
    public class BlocoDesSc : Bloco
    {
        private readonly IDesScStore _desScStore;

        public BlocoDesSc(IDesScStore desScStore)
        {
            _desScStore = desScStore;
            // Registros is filled only here, so TipoDeclaracaoServico must already be set on the
            // store; changing the type afterwards does not rebuild the list.
            Registros = CriarRegistrosComBaseNoTipo();
        }

        private List<IRegistro> CriarRegistrosComBaseNoTipo()
        {
            switch (_desScStore.TipoDeclaracaoServico)
            {
                case TipoDeclaracaoServicoEnum.ServicosTomadosExcetoBlumenau:
                    return CriarRegistrosTomador();

                case TipoDeclaracaoServicoEnum.ServicosPrestados:
                    return CriarRegistrosPrestador();

                case TipoDeclaracaoServicoEnum.ServicosPrestadosETomadosExectoBlumenau:
                    return CriarRegistrosPrestadorETomador();

                // An unmatched type gives an empty list, and the block then contributes no
                // records.
                default:
                    return new List<IRegistro>();
            }
        }

        private List<IRegistro> CriarRegistrosTomador()
        {
            var registros = new List<IRegistro>();
            registros.Add(new RegistroCabecalho(_desScStore, new List<IRegistroFilho>
            {
                new RegistroDetalhe(_desScStore)
                {
                    // Taken-service records set NotIncludeLineDelimiterOnStart on both header and
                    // detail, while provided-service records set NotIncludeLineDelimiter instead,
                    // so the two pairs are flagged differently.
                    NotIncludeLineDelimiterOnStart = true,
                    TipoRegistro = TipoRegistroEnum.Tomador
                }
            })
            {
                TipoRegistro = ConstsDesSc.TIPO_TOMADOR_SERVICO,
                NotIncludeLineDelimiterOnStart = true
            });

            return registros;
        }

        private List<IRegistro> CriarRegistrosPrestador()
        {
            var registros = new List<IRegistro>();
            registros.Add(new RegistroCabecalho(_desScStore, new List<IRegistroFilho>
            {
                new RegistroDetalhe(_desScStore)
                {
                    // Provided-service records set NotIncludeLineDelimiter on both detail and
                    // header, unlike the taken-service pair.
                    NotIncludeLineDelimiter = true,
                    TipoRegistro = TipoRegistroEnum.Prestador
                }
            })
            {
                TipoRegistro = ConstsDesSc.TIPO_PRESTACAO_SERVICO,
                NotIncludeLineDelimiter = true 
            });

            return registros;
        }

        private List<IRegistro> CriarRegistrosPrestadorETomador()
        {
            var registros = new List<IRegistro>();
            // Taken-service records come first and provided-service records second; the AddRange
            // order is the order of the records in the list.
            registros.AddRange(CriarRegistrosTomador());
            registros.AddRange(CriarRegistrosPrestador());
            return registros;
        }

    }
}
