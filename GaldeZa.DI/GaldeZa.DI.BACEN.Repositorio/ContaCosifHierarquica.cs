/*
 * Models a COSIF account as a node in an in-memory tree, holding a parent link, a child list,
 * three amount components and linked SAP account codes. Children are attached through
 * AdicionarFilha, which refuses any link that would form a cycle. ConsolidarValoresFilhas then
 * rolls amounts up from the leaves to the parents, and CalcularAmount derives a node's signed
 * value. Helpers classify nodes as leaf or parent, build the path from the root, collect the
 * leaves and deep-copy a subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.BACEN.Repositorio
{
    public class ContaCosifHierarquica
    {
        public int Id { get; set; }
        public string ContaCosif { get; set; }
        public string DescricaoConta { get; set; }
        public int Nivel { get; set; }
        public string ContaPai { get; set; }
        public int? ContaPaiId { get; set; }
        public decimal Amount00 { get; set; }
        public decimal Amount01 { get; set; }
        public decimal Amount02 { get; set; }
        /// <summary>
        /// Set here and again in the constructor, so a new node starts with empty child and SAP
        /// lists.
        /// </summary>
        public List<ContaCosifHierarquica> ContasFilhas { get; set; } = new List<ContaCosifHierarquica>();
        public ContaCosifHierarquica ContaPaiReferencia { get; set; }
        /// <summary>
        /// Set once a node's totals have been summed. Later consolidation calls return early while
        /// it is true, so changes made to the children afterwards are not picked up.
        /// </summary>
        public bool Processada { get; set; }
        public string DocType { get; set; }
        public string Reversal { get; set; }

        public List<string> ContasSAPVinculadas { get; set; } = new List<string>();

        public ContaCosifHierarquica()
        {
            ContasSAPVinculadas = new List<string>();
            ContasFilhas = new List<ContaCosifHierarquica>();
            Processada = false;
        }

        /// <summary>
        /// Does nothing if the child is this node, one of its ancestors, or already in the list.
        /// Otherwise it links parent and child in both directions.
        /// </summary>
        public void AdicionarFilha(ContaCosifHierarquica filha)
        {
            if (filha == this || VerificaCiclo(filha))
                return;

            if (!ContasFilhas.Contains(filha))
            {
                ContasFilhas.Add(filha);
                filha.ContaPaiReferencia = this;
            }
        }

        /// <summary>
        /// Walks up from this node through ContaPaiReferencia to the root. For example, with A as
        /// the parent of B, B.AdicionarFilha(A) meets A on the walk and is rejected.
        /// </summary>
        private bool VerificaCiclo(ContaCosifHierarquica potencialFilha)
        {
            var atual = this;
            while (atual != null)
            {
                if (atual == potencialFilha)
                    return true;
                atual = atual.ContaPaiReferencia;
            }
            return false;
        }

        /// <summary>
        /// Post-order roll-up: leaves keep their own amounts, and each parent's amounts are
        /// replaced by the sum of its children's. For example, children with Amount00 of 10 and 5
        /// give the parent 15, whatever the parent held before.
        /// </summary>
        public void ConsolidarValoresFilhas()
        {
            if (!ContasFilhas.Any() || Processada)
                return;

            foreach (var filha in ContasFilhas)
            {
                filha.ConsolidarValoresFilhas();
            }

            Amount00 = ContasFilhas.Sum(f => f.Amount00);
            Amount01 = ContasFilhas.Sum(f => f.Amount01);
            Amount02 = ContasFilhas.Sum(f => f.Amount02);

            Processada = true;
        }

        /// <summary>
        /// Computes (Amount00 + Amount01) - Amount02 and negates it only when Reversal is exactly
        /// "Y"; both DocType branches use the same formula. For example, 100 + 20 - 30 gives 90, or
        /// -90 when reversed.
        /// </summary>
        public decimal CalcularAmount()
        {
            decimal valorBase;

            if (DocType == "B")
            {
                valorBase = (Amount00 + Amount01) - Amount02;
            }
            else
            {
                valorBase = (Amount00 + Amount01) - Amount02;
            }

            if (Reversal == "Y")
            {
                return valorBase * -1;
            }

            return valorBase;
        }

        public bool EhContaAnalitica()
        {
            return !ContasFilhas.Any();
        }

        public bool EhContaSintetica()
        {
            return ContasFilhas.Any();
        }

        /// <summary>
        /// Builds the path recursively, giving "A &gt; B &gt; C" for C under B under A, or just
        /// ContaCosif for a root.
        /// </summary>
        public string ObterCaminhoCompleto()
        {
            if (ContaPaiReferencia == null)
                return ContaCosif;

            return $"{ContaPaiReferencia.ObterCaminhoCompleto()} > {ContaCosif}";
        }

        /// <summary>
        /// Collects depth-first in child order; a leaf returns a list holding only itself.
        /// </summary>
        public List<ContaCosifHierarquica> ObterContasAnaliticas()
        {
            List<ContaCosifHierarquica> analiticas = new List<ContaCosifHierarquica>();

            if (EhContaAnalitica())
            {
                analiticas.Add(this);
                return analiticas;
            }

            foreach (var filha in ContasFilhas)
            {
                analiticas.AddRange(filha.ObterContasAnaliticas());
            }

            return analiticas;
        }

        /// <summary>
        /// Makes a deep copy through AdicionarFilha, so each child clone points to its parent
        /// clone. The root clone has no parent and starts with Processada false, so it can be
        /// consolidated again.
        /// </summary>
        public ContaCosifHierarquica ClonarHierarquia()
        {
            var clone = new ContaCosifHierarquica
            {
                Id = this.Id,
                ContaCosif = this.ContaCosif,
                DescricaoConta = this.DescricaoConta,
                Nivel = this.Nivel,
                ContaPai = this.ContaPai,
                ContaPaiId = this.ContaPaiId,
                Amount00 = this.Amount00,
                Amount01 = this.Amount01,
                Amount02 = this.Amount02,
                DocType = this.DocType,
                Reversal = this.Reversal,
                ContasSAPVinculadas = new List<string>(this.ContasSAPVinculadas)
            };

            foreach (var filha in this.ContasFilhas)
            {
                clone.AdicionarFilha(filha.ClonarHierarquia());
            }

            return clone;
        }
    }
}
