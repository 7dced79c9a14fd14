/*
 * Builds the fixed record tree of the DIRF block once, at construction, and writes it out on
 * request. The constructor keeps the shared IDirfStore and passes it into every record that takes
 * one, so those records read the same loaded data. AppendBlock then asks each top-level record to
 * append itself to the output, between a start and an end log line.
 */
using System.Collections.Generic;
using GaldeZa.DI.Dirf.Layout.Registos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.Dirf.Layout
{
    public class BlocoDirf : IBlocoDirf
    {
        private readonly IDirfStore _dirfStore;
        private readonly ILog _log = LogFactory.GetLog<BlocoDirf>();

        public BlocoDirf(IDirfStore dirfStore)
        {
            _dirfStore = dirfStore;
            Registros = new List<IRegistroDirf>();
            AddRecords();
        }

        /// <summary>
        /// Registros ends up with exactly one entry, a PrincipalDirf. Its child list fixes which
        /// records exist and how they nest: responsible records, income records with separate
        /// individual and legal-entity branches, SCP partner records, foreign-resident records and
        /// a closing RegistroFim. Each parent gets its own new child instances, so the
        /// RegistroBaseCalculo and RegistroValorImposto under the individual branch are different
        /// objects from those under the legal-entity branch. Only the individual branch carries
        /// RendimentosIsentosAnuais.
        /// </summary>
        private void AddRecords()
        {
            PrincipalDirf principalDirf = new PrincipalDirf(this._dirfStore, new List<IRegistroMovimentoDirf>()
            {
                new RegistroResponsavel(this._dirfStore),
                DirfFactory.CriarResponsavel(this._dirfStore),
                new RegistroReceita(this._dirfStore, new List<IRegistroMovimentoDirf>()
                {
                  new RegistroPessoaFisica(new List<IRegistroMovimentoDirf>()
                  {
                    new RegistroBaseCalculo(),
                    new RegistroValorImposto(),
                    new RendimentosIsentosAnuais()
                  }),
                  new RegistroJuridico(new List<IRegistroMovimentoDirf>()
                  {
                    new RegistroBaseCalculo(),
                    new RegistroValorImposto()
                  })
                }),
                new RegistroInformacoesDaSociedade(this._dirfStore, new List<IRegistroMovimentoDirf>()
                {
                  new RegistroBeneficiarioScpFisica(this._dirfStore, new List<IRegistroMovimentoDirf>()
                  {
                    new RegistroLucrosDividendosSCPSocio()
                  }),
                  new RegistroBeneficiarioScpJuridica(this._dirfStore, new List<IRegistroMovimentoDirf>()
                  {
                    new RegistroLucrosDividendosSCPSocio()
                  })
                }),
                new ResidenteExterior(this._dirfStore, new List<IRegistroMovimentoDirf>()
                {
                  new BeneficiarioExterior(new List<IRegistroMovimentoDirf>()
                  {
                    new ValorExterior()
                  }, this._dirfStore)
                }),
                new RegistroFim()
            });

            this.Registros.Add(principalDirf);
        }


        public IList<IRegistroDirf> Registros { get; set; }

        public void AppendBlock(IStringBuilder stringBuilder)
        {
            this._log.InfoFormat("Inicio da geração do bloco : [{0}]", this);

            // Records are appended in list order, and the list is public and settable, so anything
            // added after construction is written too.
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }

            this._log.InfoFormat("Fim da geração do bloco : [{0}]", this);
        }
    }
}
