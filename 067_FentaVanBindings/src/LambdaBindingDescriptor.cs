namespace FentaVan.Bindings
{
    using System;
    using System.Linq.Expressions;

    using Extensions;

    using Hardcodet.Util.Dependencies;

    /// <summary>
    /// Equivalent to <see cref="LambdaBinding{SourceType,TargetType}"/> but intendent 
    /// for storage in a <see cref="Storage.BindingCollection"/> and used to create 
    /// a <see cref="Nodes.LambdaBindingNode{SourceType,TargetType}"/> .
    /// </summary>
    /// <typeparam name="SourceType">The type of the source.</typeparam>
    /// <typeparam name="TargetType">The type of the target.</typeparam>
    public class LambdaBindingDescriptor<SourceType, TargetType>
    {
        #region fields

        /// <summary>Expression to get the source value</summary>
        private readonly Expression<Func<SourceType>> m_source;

        /// <summary>Expression to get the target</summary>
        private readonly Expression<Func<TargetType>> m_target;

        /// <summary>converter function used to convert values typed as <typeparamref name="SourceType" /> to <typeparamref name="TargetType" /></summary>
        private readonly Func<SourceType, TargetType> m_forwardConverter;

        /// <summary>converter function used to convert values typed as <typeparamref name="TargetType" /> to <typeparamref name="SourceType" /> </summary>
        private readonly Func<TargetType, SourceType> m_reverseConverter;

        /// <summary>The default value</summary>
        private readonly TargetType m_defaultValue;

        /// <summary>
        /// flag value that indicates wether the binding is a two way or just a one way binding   
        /// Indicates wether the expression are bounded and updated automatically or not.  
        /// </summary>
        private readonly bool m_isTwoWay;

        #endregion fields

        #region .ctor


        /// <summary>
        /// Initializes a new instance of the <see cref="LambdaBindingDescriptor{SourceType,TargetType}"/> class.
        /// </summary>
        /// <param name="binding">The binding where informations will be extracted from.</param>
        [Obsolete("Extraktion der Expressions aus Lambdabinding funktioniert irgendwie nicht richtig")]
        public LambdaBindingDescriptor(LambdaBinding<SourceType, TargetType> binding)
        {
            // Checked first, because the dependency reads below would otherwise fail with a less
            // specific error.
            GuardExtensions.ThrowIfNull(() => binding);


            // The casts require both dependency expressions to be parameterless lambdas returning
            // exactly the declared types; any other expression shape throws InvalidCastException
            // here.
            this.m_source = (Expression<Func<SourceType>>)binding.SourceDependency.NodeExpression;
            this.m_target = (Expression<Func<TargetType>>)binding.TargetDependency.NodeExpression;

            // The converters are taken over as they are, including null, so later updates see the
            // same null-or-not state as the binding.
            this.m_forwardConverter = binding.ForwardConverter;
            this.m_reverseConverter = binding.ReverseConverter;

            this.m_defaultValue = binding.DefaultValue;

            this.m_isTwoWay = binding.IsTwoWayBinding;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="LambdaBindingDescriptor{SourceType,TargetType}"/> class.
        /// </summary>
        /// <param name="source">The source expression.</param>
        /// <param name="target">The target expression.</param>
        /// <param name="isTwoWay">The is two way flag.</param>
        /// <param name="forwardConverter">The funktion used to convert <typeparamref name="SourceType"/> into <typeparamref name="TargetType"/></param>
        /// <param name="reverseConverter">The funktion used to convert <typeparamref name="TargetType"/> into <typeparamref name="SourceType"/></param>
        /// <param name="defaultValue">The value that will be set using the target setter in case of a broken connection.</param>
        /// <remarks>
        /// If <paramref name="forwardConverter"/> is <see langword="null" /> a 0 conversion will be used. 
        /// That means <typeparamref name="SourceType"/> is not converted into <typeparamref name="TargetType"/> 
        /// as it would be for <see cref="LambdaBinding{SourceType, TargetType}"/>. In this case is only the type 
        /// parameter <typeparamref name="SourceType"/> actually used.
        /// <br/>
        /// The same thing is for the <paramref name="reverseConverter"/> of course.
        /// </remarks>
        public LambdaBindingDescriptor(
            Expression<Func<SourceType>> source,
            Expression<Func<TargetType>> target,
            bool isTwoWay,
            TargetType defaultValue = default(TargetType),
            Func<SourceType, TargetType> forwardConverter = null,
            Func<TargetType, SourceType> reverseConverter = null
            )
        {
            // Nothing is validated here. A null expression is stored as is, and ForceTargetUpdate
            // compiles Source directly, so a null source only fails there.
            this.m_source = source;
            this.m_target = target;

            // Null converters stay null rather than being replaced by an identity function. The
            // node reads null as "cast the source value directly".
            this.m_forwardConverter = forwardConverter;
            this.m_reverseConverter = reverseConverter;

            this.m_defaultValue = defaultValue;

            this.m_isTwoWay = isTwoWay;
        }




        #endregion .ctor


        #region public properties

        /// <summary>
        /// Gets the expression to get the source value.
        /// </summary>
        /// <value> Expression The source value</value>
        public Expression<Func<SourceType>> Source
        {
            get
            {
                return this.m_source;
            }
        }


        /// <summary>
        /// Gets the expression to get the target.
        /// </summary>
        /// <value> Expression to get the target</value>
        public Expression<Func<TargetType>> Target
        {
            get
            {
                return this.m_target;
            }
        }


        /// <summary>
        /// Gets the converter function used to convert values typed as <see cref="SourceType"/> to <see cref="TargetType"/>.
        /// </summary>
        /// <value> the converter function used to convert values typed as <see cref="SourceType"/> to <see cref="TargetType"/>.</value>
        public Func<SourceType, TargetType> ForwardConverter
        {
            get
            {
                return this.m_forwardConverter;
            }
        }


        /// <summary>
        /// Gets the converter function used to convert values typed as <see cref="TargetType"/> to <see cref="SourceType"/>.
        /// </summary>
        /// <value> the converter function used to convert values typed as <see cref="TargetType"/> back to <see cref="SourceType"/>.</value>
        public Func<TargetType, SourceType> ReverseConverter
        {
            get
            {
                return this.m_reverseConverter;
            }
        }


        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <value> The value that will be set instead in case of a broken connection.</value>
        public TargetType DefaultValue
        {
            get
            {
                return this.m_defaultValue;
            }
        }


        /// <summary>
        /// Gets a value indicating whether it is two way binding or just a one way binding.
        /// </summary>
        /// <value> flag value that indicates wether the binding is a two way or just a one way binding </value>
        public bool IsTwoWay
        {
            get
            {
                return this.m_isTwoWay;
            }
        }


        #endregion public properties



        /// <summary>
        /// Each call builds a new, separate binding from the stored parts. The caller owns the
        /// result and has to dispose it, as LambdaBindingNode.deactivate does.
        /// </summary>
        public LambdaBinding<SourceType, TargetType> CreateBinding()
        {
            if (this.m_isTwoWay)
            {
                // The two-way path is the only one that passes the reverse converter. For one-way
                // descriptors that converter is stored but never used.
                return (LambdaBinding<SourceType, TargetType>)LambdaBinding.BindTwoWay<SourceType, TargetType>(
                    this.m_source,
                    this.m_target,
                    this.m_forwardConverter,
                    this.m_reverseConverter,
                    this.m_defaultValue);
            }
            else
            {
                // One-way: values flow only from source to target, so the reverse converter is
                // left out.
                return (LambdaBinding<SourceType, TargetType>)LambdaBinding.BindOneWay<SourceType, TargetType>(
                    this.m_source,
                    this.m_target,
                    this.m_forwardConverter,
                    this.m_defaultValue);
            }
        }






    }
}
