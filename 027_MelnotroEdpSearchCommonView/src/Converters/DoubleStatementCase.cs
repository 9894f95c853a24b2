/*
 * One case for DoubleSwitchConverter: a comparison against CaseValue, paired with the TargetValue
 * to return when it matches. Setting Statement builds the predicate that Check runs.
 */
using System;
using System.Windows;

namespace Melnotro.Edp.Search.Common.View.Converters
{
	public class DoubleStatementCase : DependencyObject
	{
		public object TargetValue
		{
			get => GetValue(TargetValueProperty);
			set => SetValue(TargetValueProperty, value);
		}

		public double CaseValue { get; set; }

		private Statement statement;
		private Predicate<double> checkPredicate;

		public Statement Statement
		{
			get => statement;
			set
			{
				statement = value;
				switch (value)
				{
					case Statement.Equal:
						// The lambdas read CaseValue when Check runs, not when Statement is set,
						// so XAML may set CaseValue before or after Statement; Equal is exact
						// double equality.
						checkPredicate = x => x.Equals(CaseValue);
						break;
					case Statement.Less:
						checkPredicate = x => x < CaseValue;
						break;
					case Statement.More:
						checkPredicate = x => x > CaseValue;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		public static readonly DependencyProperty TargetValueProperty = DependencyProperty.Register(
			"TargetValue", typeof(object), typeof(DoubleStatementCase), new PropertyMetadata(default(object)));

		public bool Check(double comparingArgument)
		{
			// Statement must have been set; until then checkPredicate is null.
			return checkPredicate.Invoke(comparingArgument);
		}
	}
}
