/*
 * Writes one M100 line for each entry in the store's M100Records, followed by that entry's child
 * records. The fourteen fields are registered once and their values are overwritten for each entry
 * before the line is written. Before the loop, when the entity enables per-entity detailing and no
 * per-entity credits exist yet, it asks a DetalhamentoService to define them from the store's
 * movements and establishments.
 */
using TaxOne.Infra.EFDContribuicoes.Repositorios.Detalhamento;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.Infra.EFDContribuicoes.Repositorios.Detalhamento;
using GaldeZa.DI.EFDContribuicoes.Detalhamento;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.Ecf.UI;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Models;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM100 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly Campos.Alpha _tipoCredito =
            new Campos.Alpha("COD_CRED", 3, false, true);

        private readonly Campos.Numerico _indOrigemCredito =
            new Campos.Numerico("IND_CRED_ORI", 1, true);

        /// <summary>
        /// The scale gives the decimal places: 2 for amounts, 4 for rates, and 3 for the quantity
        /// base.
        /// </summary>
        private readonly Campos.Numerico _baseCredito =
            new Campos.Numerico("VL_BC_PIS", 19, false, scale: 2);

        private readonly Campos.Numerico _percentualAliquotaPis =
            new Campos.Numerico("ALIQ_PIS", 19, false, scale: 4);

        private readonly Campos.Numerico _quantidadeBasePis =
            new Campos.Numerico("QUANT_BC_PIS", 19, false, scale: 3);

        private readonly Campos.Numerico _valorAliquotaPis =
            new Campos.Numerico("ALIQ_PIS_QUANT", 19, false, scale: 4);

        private readonly Campos.Numerico _valorCredito =
            new Campos.Numerico("VL_CRED", 19, true, scale: 2);

        private readonly Campos.Numerico _valorAjusteAcrescimo =
            new Campos.Numerico("VL_AJUS_ACRES", 19, true, scale: 2);

        private readonly Campos.Numerico _valorAjusteReducao =
            new Campos.Numerico("VL_AJUS_REDUC", 19, true, scale: 2);

        private readonly Campos.Numerico _valorCreditoDiferido =
            new Campos.Numerico("VL_CRED_DIF", 19, true, scale: 2);

        private readonly Campos.Numerico _valorCreditoDisponivel =
            new Campos.Numerico("VL_CRED_DISP", 19, true, scale: 2);

        private readonly Campos.Numerico _indicadorUsoCredito =
            new Campos.Numerico("IND_DESC_CRED", 1, true);

        private readonly Campos.Numerico _valorCreditoDescontado =
            new Campos.Numerico("VL_CRED_DESC", 19, scale: 2);

        private readonly Campos.Numerico _saldoCreditos =
            new Campos.Numerico("SLD_CRED", 19, true, scale: 2);

        public RegistroM100(IContribStore storeContrib) : base("M100")
        {
            this._storeContrib = storeContrib;
            AddiFields();
        }

        /// <summary>
        /// The registration order follows the M100 field sequence from COD_CRED to SLD_CRED, so
        /// keep the two aligned when editing.
        /// </summary>
        private void AddiFields()
        {
            this.AddField(this._tipoCredito);
            this.AddField(this._indOrigemCredito);
            this.AddField(this._baseCredito);
            this.AddField(this._percentualAliquotaPis);
            this.AddField(this._quantidadeBasePis);
            this.AddField(this._valorAliquotaPis);
            this.AddField(this._valorCredito);
            this.AddField(this._valorAjusteAcrescimo);
            this.AddField(this._valorAjusteReducao);
            this.AddField(this._valorCreditoDiferido);
            this.AddField(this._valorCreditoDisponivel);
            this.AddField(this._indicadorUsoCredito);
            this.AddField(this._valorCreditoDescontado);
            this.AddField(this._saldoCreditos);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The credit definition step runs before M100Records is enumerated.
            DefinirCreditosPorEntidade();

            foreach (var m100 in this._storeContrib.M100Records)
            {
                // A credit type of "0" is written as an empty field.
                this._tipoCredito.Value = m100.TipoCredito.Equals("0") ? string.Empty : m100.TipoCredito;
                this._indOrigemCredito.Value = m100.IndicadorCreditoOriundo;
                this._baseCredito.Value = m100.ValorBaseCalculo;
                this._percentualAliquotaPis.Value = m100.PercentualAliquota;
                this._quantidadeBasePis.Value = m100.QuantidadeBaseCalculo;
                // The per-unit rate is filled only when it is positive. A zero or negative value
                // leaves ALIQ_PIS_QUANT null.
                if (m100.ValorAliquota > 0)
                    this._valorAliquotaPis.Value = m100.ValorAliquota;
                else
                    this._valorAliquotaPis.Value = null;
                this._valorCredito.Value = m100.ValorCreditoApurado;
                this._valorAjusteAcrescimo.Value = m100.ValorAjusteAcrescimo;
                this._valorAjusteReducao.Value = m100.ValorAjusteReducao;
                this._valorCreditoDiferido.Value = m100.ValorCreditoDiferido;
                this._valorCreditoDisponivel.Value = m100.ValorCreditoDisponivel;
                this._indicadorUsoCredito.Value = m100.IndicadorCreditoDisponivel;
                this._valorCreditoDescontado.Value = m100.ValorCreditoDescontado;
                this._saldoCreditos.Value = m100.SaldoCreditos;

                this.AppendLine(stringBuilder);
                // Each child receives the current m100 entry as the parent key, right after that
                // entry's own line.
                foreach (var record in this.Registros)
                    record.Append(stringBuilder, m100);
            }
        }

        /// <summary>
        /// Returns early when the entity has per-entity detailing turned off. Otherwise it builds
        /// the service from the store's settings and the resolved repositories. If credits per
        /// entity already exist it does nothing; if not, it loads the entity and passes the store's
        /// data to DefinirCreditosPorEntidade.
        /// </summary>
        private void DefinirCreditosPorEntidade()
        {
            if (!this._storeContrib.Entidade.HabilitarDetalhamentoPorEntidade)
                return;

            var creditoPorEntidadeRepository = this.Resolve<CreditoPorEntidadeRepository>();
            var receitaBrutaRepository = this.Resolve<ReceitaBrutaRepository>();

            var detalhamentoService = new DetalhamentoService(this._storeContrib.PisCofinsSetting, receitaBrutaRepository, creditoPorEntidadeRepository);
            var creditos = detalhamentoService.ObterCreditosPorEntidade();

            // A non-empty list means the credits are already defined; a null or empty list goes on
            // to define them.
            if (creditos != null && creditos.Count > 0)
                return;

            // The entity is loaded only to supply CompanyDb to the DTO.
            var entidade = DBGaldeZa.GetByKey<Entidade>(this._storeContrib.EntidadeId);

            var creditoPorEntidadeDto = new DetalhamentoService.CreditoPorEntidadeDTO()
            {
                EntidadeId = this._storeContrib.EntidadeId,
                ConfiguracaoRateioProporcionalServico =
                    new GaldeZa.DI.PisCofins.Settings.RateioProporcional.
                        ConfiguracaoRateioProporcionalServico(),
                Movimentos = this._storeContrib.Movimentos,
                Estabelecimentos = this._storeContrib.Estabelecimentos,
                CompanyDb = entidade.CompanyDb,
                LancamentosContabeisReceitaBruta = this.Resolve<ILancamentosContabeisReceitaBruta>(),
                ContribStore = this._storeContrib
            };

            // Definition happens only on the path where no credits were found above.
            detalhamentoService.DefinirCreditosPorEntidade(creditoPorEntidadeDto);
        }
    }
}
