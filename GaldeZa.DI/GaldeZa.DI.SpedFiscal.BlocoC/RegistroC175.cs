/*
 * Defines the C175 record with an operation indicator, a 14-position CNPJ field, a two-character
 * UF and a 17-character chassis field. No field is registered, and both Append overloads return
 * without writing anything, so this record produces no output lines.
 */
using System;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC175 : Registro, IRegistroMovimentoFilho
    {
        public RegistroC175()
            : base("C175")
        {
        }

        private readonly Alpha _tipoOperacao = new Alpha("IND_VEIC_OPER", 1);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14);
        private readonly Alpha _uf = new Alpha("UF", 2);
        private readonly Alpha _chassiVeiculo = new Alpha("CHASSI_VEIC", 17);

        public override void Append(IStringBuilder stringBuilder, params Object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
        }
    }
}
