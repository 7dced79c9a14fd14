/*
 * Validates and persists Imposto records. Salvar runs three checks in order: no other Imposto may
 * share the same Tipo, at most one provisioning configuration may be active, and every active
 * configuration needs a CodParceiro. It then adds a new record or updates an existing one. Each
 * failed check throws an Exception with a message, and that exception leaves Salvar.
 */
using System;
using System.Linq;

namespace GaldeZa.DI.Impostos
{
    public class ImpostoRepositorio
    {
        public void Salvar(Imposto imposto)
        {
            try
            {
                ValidarImposto(imposto);

                // Only adNew goes to Add; every other state, adDelete included, goes to Update.
                if (imposto.StateRecord == Obberel.DI.eState.adNew)
                    imposto.Add();
                else
                    imposto.Update();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Métodos Privados

        private void ValidarImposto(Imposto imposto)
        {
            if (VerificarSeTipoImpostoExiste(imposto))
                throw new Exception($"Já existe um imposto salvo com o tipo [{ObterTipoImposto(imposto.Tipo).Descricao}] .");

            if (VerificarSeJaExisteConfiguracaoProvisionamento(imposto))
                throw new Exception($"Já existe uma provisão configurada para o imposto {imposto.Descricao}.");

            ValidarCamposProvisionamento(imposto);
        }

        private bool VerificarSeTipoImpostoExiste(Imposto imposto)
        {
            var tableAdapterImposto = DBTaxOne.CreateObject<Imposto>();
            var tableQuery = new Obberel.DI.TableQuery(tableAdapterImposto, false);
            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapterImposto.Collumns[Imposto.FieldsName.Tipo], Obberel.DI.eCondition.Equals, imposto.Tipo));
            // Excluding the record's own ID lets an existing Imposto be saved again with its
            // unchanged Tipo.
            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapterImposto.Collumns[Imposto.FieldsName.ID], Obberel.DI.eCondition.Different, imposto.ID));

            return tableAdapterImposto.FillCollection<Imposto>(tableQuery).ToList().Any();
        }

        private ImpostoTipo ObterTipoImposto(int tipo)
        {
            // Returns the object whether or not GetByKey found a row, and the error message then
            // uses whatever Descricao that object holds.
            var impostoTipo = DBTaxOne.CreateObject<ImpostoTipo>();
            impostoTipo.ID = tipo;
            impostoTipo.GetByKey();

            return impostoTipo;
        }

        private bool VerificarSeJaExisteConfiguracaoProvisionamento(Imposto imposto)
        {
            // Counts the configurations not marked adDelete and fails above one. For example, two
            // rows with one marked adDelete count as 1 and pass.
            return imposto.ConfiguracoesProvisionamentosImpostos.Where(c => c.StateRecord != Obberel.DI.eState.adDelete).ToList().Count > 1;
        }


        private void ValidarCamposProvisionamento(Imposto imposto)
        {
            var lineConta = imposto.ConfiguracoesProvisionamentosImpostos.Where(c => c.StateRecord != Obberel.DI.eState.adDelete).ToList();

            foreach (var line in lineConta)
            {
                if (string.IsNullOrEmpty(line.CodParceiro))
                    throw new Exception($"Informe o parceiro ne negócio no provisionamento.");
            }
        }
        #endregion
    }
}
