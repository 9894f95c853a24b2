using System.Collections.Generic;
using System.Linq;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

namespace Melnotro.Sdk.DxpAppServer.Search
{
    /// <summary>A condition built with SearchConditionBuilder, before it is put into a service's form.</summary>
    public class ConditionNode
    {
        public enum NodeKind { Block, Strict, Wildcard, Range }

        public DtoSearchConditionOccur Occur { get; set; }
        public NodeKind Kind { get; set; }
        public string Field { get; set; }
        public string Value { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public List<ConditionNode> Children { get; } = new List<ConditionNode>();
    }

    /// <summary>Puts a built condition into the form one search service takes.</summary>
    public interface IRuleProcessor<out TQuery>
    {
        TQuery Process(ConditionNode root);
    }

    public interface IOccurConditionBuilder<out TBuilder>
    {
        TBuilder MatchStrict(string field, string value);
        TBuilder MatchWildcard(string field, string value);
        TBuilder MatchRange(string field, double min, double max);
        IBlockConditionBuilder<TBuilder> MatchBlock();
    }

    public interface IConditionBuilder<out TBuilder>
    {
        IOccurConditionBuilder<TBuilder> Must { get; }
        IOccurConditionBuilder<TBuilder> Should { get; }
        IOccurConditionBuilder<TBuilder> MustNot { get; }
    }

    public interface IRootConditionBuilder : IConditionBuilder<IRootConditionBuilder>
    {
        TQuery Done<TQuery>(IRuleProcessor<TQuery> processor);
    }

    public interface IBlockConditionBuilder<out TParent> : IConditionBuilder<IBlockConditionBuilder<TParent>>
    {
        TParent End { get; }
    }

    /// <summary>
    /// Builds a search condition: clauses are added to the current block with Must, Should or
    /// MustNot; MatchBlock opens a nested block that End closes; Done hands the whole condition
    /// to a rule processor.
    /// </summary>
    public class SearchConditionBuilder : IRootConditionBuilder
    {
        private readonly ConditionNode root = new ConditionNode { Kind = ConditionNode.NodeKind.Block };

        public IOccurConditionBuilder<IRootConditionBuilder> Must => new Occur<IRootConditionBuilder>(this, root, DtoSearchConditionOccur.Must);
        public IOccurConditionBuilder<IRootConditionBuilder> Should => new Occur<IRootConditionBuilder>(this, root, DtoSearchConditionOccur.Should);
        public IOccurConditionBuilder<IRootConditionBuilder> MustNot => new Occur<IRootConditionBuilder>(this, root, DtoSearchConditionOccur.MustNot);

        public TQuery Done<TQuery>(IRuleProcessor<TQuery> processor) => processor.Process(root);

        private class Occur<TBuilder> : IOccurConditionBuilder<TBuilder>
        {
            private readonly TBuilder builder;
            private readonly ConditionNode block;
            private readonly DtoSearchConditionOccur occur;

            public Occur(TBuilder builder, ConditionNode block, DtoSearchConditionOccur occur)
            {
                this.builder = builder;
                this.block = block;
                this.occur = occur;
            }

            public TBuilder MatchStrict(string field, string value) => Add(new ConditionNode { Kind = ConditionNode.NodeKind.Strict, Field = field, Value = value });

            public TBuilder MatchWildcard(string field, string value) => Add(new ConditionNode { Kind = ConditionNode.NodeKind.Wildcard, Field = field, Value = value });

            public TBuilder MatchRange(string field, double min, double max) => Add(new ConditionNode { Kind = ConditionNode.NodeKind.Range, Field = field, Min = min, Max = max });

            public IBlockConditionBuilder<TBuilder> MatchBlock()
            {
                var node = new ConditionNode { Kind = ConditionNode.NodeKind.Block };
                Add(node);
                return new Block<TBuilder>(builder, node);
            }

            private TBuilder Add(ConditionNode node)
            {
                node.Occur = occur;
                block.Children.Add(node);
                return builder;
            }
        }

        private class Block<TParent> : IBlockConditionBuilder<TParent>
        {
            private readonly ConditionNode node;

            public Block(TParent parent, ConditionNode node)
            {
                End = parent;
                this.node = node;
            }

            public TParent End { get; }

            public IOccurConditionBuilder<IBlockConditionBuilder<TParent>> Must => new Occur<IBlockConditionBuilder<TParent>>(this, node, DtoSearchConditionOccur.Must);
            public IOccurConditionBuilder<IBlockConditionBuilder<TParent>> Should => new Occur<IBlockConditionBuilder<TParent>>(this, node, DtoSearchConditionOccur.Should);
            public IOccurConditionBuilder<IBlockConditionBuilder<TParent>> MustNot => new Occur<IBlockConditionBuilder<TParent>>(this, node, DtoSearchConditionOccur.MustNot);
        }
    }

    /// <summary>Puts a condition into the REST search service's form.</summary>
    public class SearchServiceRestRuleProcessor : IRuleProcessor<DtoSearchConditionBooleanQuery>
    {
        public DtoSearchConditionBooleanQuery Process(ConditionNode root) => (DtoSearchConditionBooleanQuery)Convert(root);

        protected virtual DtoSearchConditionTerm CreateTerm(string field, string value) => new DtoSearchConditionTerm { Field = field, Value = value };

        private DtoSearchCondition Convert(ConditionNode node)
        {
            switch (node.Kind)
            {
                case ConditionNode.NodeKind.Strict:
                    return new DtoSearchConditionStrictQuery { Term = CreateTerm(node.Field, node.Value) };
                case ConditionNode.NodeKind.Wildcard:
                    return new DtoSearchConditionWildcardQuery { Term = CreateTerm(node.Field, node.Value) };
                case ConditionNode.NodeKind.Range:
                    return new DtoSearchConditionRangeQuery { Field = CreateTerm(node.Field, null).Field, Min = node.Min, Max = node.Max };
                default:
                    return new DtoSearchConditionBooleanQuery
                    {
                        Items = node.Children.Select(c => new DtoSearchConditionBooleanQueryItem { Occur = c.Occur, Item = Convert(c) }).ToList()
                    };
            }
        }
    }

    /// <summary>Puts a condition into the vault service's raw search form.</summary>
    public class VaultServiceRuleProcessor : IRuleProcessor<ALU_SearchConditionBooleanQuery>
    {
        public ALU_SearchConditionBooleanQuery Process(ConditionNode root) => (ALU_SearchConditionBooleanQuery)Convert(root);

        protected virtual ALU_SearchConditionTerm CreateTerm(string field, string value) => new ALU_SearchConditionTerm { Field = field, Value = value };

        private ALU_SearchCondition Convert(ConditionNode node)
        {
            switch (node.Kind)
            {
                case ConditionNode.NodeKind.Strict:
                    return new ALU_SearchConditionStrictQuery { Term = CreateTerm(node.Field, node.Value) };
                case ConditionNode.NodeKind.Wildcard:
                    return new ALU_SearchConditionWildcardQuery { Term = CreateTerm(node.Field, node.Value) };
                case ConditionNode.NodeKind.Range:
                    return new ALU_SearchConditionRangeQuery { Field = CreateTerm(node.Field, null).Field, Min = node.Min, Max = node.Max };
                default:
                    return new ALU_SearchConditionBooleanQuery
                    {
                        Items = node.Children.Select(c => new ALU_SearchConditionBooleanQueryItem { Occur = (ALU_SearchConditionOccur)c.Occur, Item = Convert(c) }).ToList()
                    };
            }
        }
    }
}
