using System;
using System.Collections.Generic;

namespace GaldeZa.DI.Atualizacao
{
    /// <summary>Um card do Jira de uma versão do add-on: a chave, quando entrou e os hotfixes dele.</summary>
    public class ItemDoJira
    {
        public ItemDoJira()
        {
            // Starts empty, so hotfix versions can be added without a null check.
            VersoesDoHotfix = new List<string>();
        }

        public string Chave { get; set; }
        public DateTime? IncluidoEm { get; set; }
        public string Resumo { get; set; }
        public List<string> VersoesDoHotfix { get; set; }
    }
}
