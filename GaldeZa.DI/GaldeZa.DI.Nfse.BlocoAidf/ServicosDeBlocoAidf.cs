/*
 * Imports a fixed-width RPS file into BlocoAidf rows for one entity, inside a single transaction
 * with one Save per line. Every row it creates is marked Disponivel and dated today.
 */
using Obberel.DI;
using System;
using System.Linq;
using TaxOne.Tipos;

namespace GaldeZa.DI.Nfse.BlocoAidf
{
    public class ServicoDeBlocoAidf
    {
        public void ImportarArquivo(SettingEntityEnv settingEntityEnv, string fileName)
        {
            var linhas = System.IO.File.ReadAllLines(fileName);

            var qtdRegistros = linhas.Count() - 1;

            using (var tran = TransManager.GetTrans())
            {
                // Starts at index 1 and stops before Length - 1, so the first and last lines are
                // skipped; for example, a 5-line file processes indexes 1 to 3. Each processed
                // line needs at least 21 characters, or Substring throws and Complete is never
                // reached.
                for (int i = 1; i < qtdRegistros; i++)
                {
                    var codigoVerificacao = linhas[i].SubStringAteFinal(21);
                    var numeroRps = linhas[i].Substring(11, 10);

                    var item = DBTaxOne.CreateObject<BlocoAidf>();
                    item.CodigoVerificacao = codigoVerificacao;
                    item.NumeroRps = numeroRps.To<long>();
                    item.EntidadeId = settingEntityEnv.EntityId;
                    item.DataDeImportacao = DateTime.Now.Date;
                    item.StatusIdEnum = StatusBlocoAidfEnum.Disponivel;

                    DBTaxOne.Save(item);
                }

                tran.Complete();
            }

        }
    }
}
