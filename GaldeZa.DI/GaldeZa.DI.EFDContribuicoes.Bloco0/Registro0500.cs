/*
 * Writes a 0500 line for every account in the store's chart of accounts and ignores the caller's
 * key arguments. For each account, SetPlanoConta loads the shared field objects and AppendLine
 * then writes them, so each set must come before its AppendLine. The referenced account code comes
 * from the first entry in VigenciaDoVinculoDoPlanoDeContas whose entity account code equals the
 * account's code.
 */
using System.Linq;
using GaldeZa.Dominio.TipoPlanoDeContas;
using GaldeZa.DI.EFDContribuicoes.Store;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    public class Registro0500 : Registro
    {
        readonly IContribStore _storeContrib;
        private readonly NumericoData _dataAlteracao = new NumericoData("DT_ALT");
        private readonly NumericoCodigoIdentificacao _codigoNatureza = new NumericoCodigoIdentificacao("COD_NAT_CC", 2);
        private readonly Alpha _indicadorTipoConta = new Alpha("IND_CTA", 255, false);
        private readonly Numerico _nivel = new Numerico("NIVEL", 5, true);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60, false);
        private readonly Alpha _nomeConta = new Alpha("NOME_CTA", 60, false);
        private readonly Alpha _codigoContaReferencia = new Alpha("COD_CTA_REF", 60, false, false);
        private readonly NumericoCodigoIdentificacao _cnpjEstabelecimento = new NumericoCodigoIdentificacao("CNPJ_EST", 14, false);

        public Registro0500(IContribStore storeContrib) : base("0500")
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
            // Accounts are written in the order the store enumerates them.
            foreach (var item in _storeContrib.PlanoContas)
            {
                SetPlanoConta(item);
                AppendLine(stringBuilder);
            }
        }

        private void SetPlanoConta(Sped.Models.PlanoConta planoConta)
        {
            // When no link matches, a placeholder whose receita account code is an empty string is
            // used. COD_CTA_REF is then set to empty rather than keeping the value left by the
            // previous account.
            var vinculoPlano = _storeContrib.VigenciaDoVinculoDoPlanoDeContas
                            .FirstOrDefault(vinculo => vinculo.CodigoDaContaDaEntidade == planoConta.CodigoConta)
                            ?? new Dominio.SpedEcf.PlanoDeContas.VinculoDoPlanoReceitaComPlanoEntidade
                            {
                                CodigoDaContaDaReceita = string.Empty
                            };

            _dataAlteracao.Value = planoConta.DataAlteracao;
            _codigoNatureza.Value = planoConta.CodigoNatureza;
            _indicadorTipoConta.Value = planoConta.IndicadorTipoConta;
            _nivel.Value = planoConta.Nivel;
            _codigoConta.Value = planoConta.CodigoConta;
            // Only the account name has its accents removed; the code and type indicator are
            // passed through as stored.
            _nomeConta.Value = planoConta.NomeConta.NoAccents();
            _codigoContaReferencia.Value = vinculoPlano.CodigoDaContaDaReceita;
            // A blank or whitespace-only CNPJ becomes null instead of being passed through; for
            // example, "  " is set as null, while "12345678000190" is kept unchanged.
            _cnpjEstabelecimento.Value = string.IsNullOrWhiteSpace(planoConta.CnpjEstabelecimento) 
                                       ? null : planoConta.CnpjEstabelecimento;
        }        
    }
}
