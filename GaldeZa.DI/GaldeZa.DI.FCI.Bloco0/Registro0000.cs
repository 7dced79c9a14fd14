/*
 * Builds record 0000 from the entity held by IStoreFci: the CNPJ, the company name and a fixed
 * layout version. The field values are read from the store every time Append runs. The record's
 * own line is written first, followed by any child records in Registros.
 */
using System;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.FCI.Bloco0
{
    public class Registro0000 : Registro
    {
        #region Atributos Privados.

        readonly IStoreFci _storeFci;

        readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ_CONTRIBUINTE", 14, true);
        readonly Alpha _nomeContribuinte = new Alpha("NOME_CONTRIBUINTE", 255);
        readonly Alpha _versaoLeiaute = new Alpha("VERSAO_LEIAUTE", 4);
        #endregion

        public Registro0000(IStoreFci storeFci)
            : base("0000")
        {
            _storeFci = storeFci;
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_cnpj);
            this.AddField(_nomeContribuinte);
            this.AddField(_versaoLeiaute);
        }

        public override void Append(IStringBuilder stringBuilder, params Object[] chaveRegistroSuperior)
        {
            SetCampos();

            AppendLine(stringBuilder);

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }

        private void SetCampos()
        {
            // The CNPJ passes through NoSpaces and NoSimbols before it is stored; the layout
            // version is always "1.0".
            _cnpj.Value = _storeFci.Entidade.CNPJ.NoSpaces().NoSimbols();
            _nomeContribuinte.Value = _storeFci.Entidade.RazaoSocial;
            _versaoLeiaute.Value = "1.0";
         }
    }
}
