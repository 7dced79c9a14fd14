/*
 * Writes one 0500 line for every account in the store's chart of accounts. It has no establishment
 * filter, and it does not implement IRegistroEstabelecimento, so its plain Append is called
 * directly. For each account, SetPlanoConta copies the account data and looks up the reference
 * account linked to it, then AppendLine writes the line.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    public class Registro0500 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly NumericoData _dataAlteracao
            = new NumericoData("DT_ALT", true);
        private readonly NumericoCodigoIdentificacao _codigoNatureza
            = new NumericoCodigoIdentificacao("COD_NAT_CC", 2, true);
        private readonly Alpha _indicadorTipoConta
            = new Alpha("IND_CTA", 255, false, true);
        private readonly Numerico _nivel
            = new Numerico("NIVEL", 5, true, false, 0);
        private readonly Alpha _codigoConta
            = new Alpha("COD_CTA", 60, false, true);
        private readonly Alpha _nomeConta
            = new Alpha("NOME_CTA", 60, false, true);
        private readonly Alpha _codigoContaReferencia
            = new Alpha("COD_CTA_REF", 60, false);
        private readonly NumericoCodigoIdentificacao _cnpjEstabelecimento
            = new NumericoCodigoIdentificacao("CNPJ_EST", 14, false);

        public Registro0500(IContribStore storeContrib)
            : base("0500")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dataAlteracao);
            AddField(_codigoNatureza);
            AddField(_indicadorTipoConta);
            AddField(_nivel);
            AddField(_codigoConta);
            AddField(_nomeConta);
            AddField(_codigoContaReferencia);
            AddField(_cnpjEstabelecimento);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Every account is written, in the store's order, with no filter on the establishment
            // or on the regime.
            foreach (var planoConta in _storeContrib.PlanoContas)
            {
                SetPlanoConta(planoConta);
                AppendLine(stringBuilder);
            }
        }

        private void SetPlanoConta(PlanoConta planoConta)
        {
            // A linear search for the first link whose entity account code equals this account's
            // code. It is repeated for every account, so the cost grows with the product of the
            // two list sizes. When nothing matches, a link with an empty reference code stands in,
            // so COD_CTA_REF becomes string.Empty and never null.
            var vinculo = _storeContrib.VigenciaDoVinculoDoPlanoDeContas
                .FirstOrDefault(vinculo => vinculo.CodigoDaContaDaEntidade == planoConta.CodigoConta)
                ?? new VinculoDoPlanoReceitaComPlanoEntidade { CodigoDaContaDaReceita = string.Empty };

            _dataAlteracao.Value = planoConta.DataAlteracao;
            _codigoNatureza.Value = planoConta.CodigoNatureza;
            _indicadorTipoConta.Value = planoConta.IndicadorTipoConta;
            _nivel.Value = planoConta.Nivel;
            _codigoConta.Value = planoConta.CodigoConta;
            _nomeConta.Value = planoConta.NomeConta.NoAccents();
            _codigoContaReferencia.Value = vinculo.CodigoDaContaDaReceita;
            // A blank establishment CNPJ becomes null, while any other value is written as given.
            _cnpjEstabelecimento.Value = string.IsNullOrWhiteSpace(planoConta.CnpjEstabelecimento) ? null : planoConta.CnpjEstabelecimento;
        }
    }
}
