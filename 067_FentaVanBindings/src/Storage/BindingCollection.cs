namespace FentaVan.Bindings.Storage
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq.Expressions;

    using FentaVan.Bindings.Nodes;
    using FentaVan.Bindings.Settings;
    using FentaVan.Extensions;

    using Hardcodet.Util.Dependencies;


    /// <summary>
    /// A collection used to add <see cref="IBindingNode" /> instances. Offers some methods 
    /// to Add Instances of <see cref="LambdaBinding" /> at runtime. The type of node which shall 
    /// be added will be inferenced form then type of the <see cref="LambdaBinding" />.
    /// </summary>
    public class BindingCollection : ObservableCollection<IBindingNode>
    {
        #region .ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingCollection"/> class.
        /// </summary>
        public BindingCollection()
        {
            // Every constructor sets this, so nodes created by the typed Add methods start with a
            // live binding unless the mode is changed first.
            this.NewBindingMode = BindingMode.Actived;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="BindingCollection"/> class.
        /// </summary>
        /// <param name="collection">A collection of initial binding nodes.</param>
        public BindingCollection(IEnumerable<IBindingNode> collection)
            : base(collection)
        {
            // Nodes handed in here keep their own mode. NewBindingMode only affects nodes created
            // later through the protected Add.
            this.NewBindingMode = BindingMode.Actived;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="BindingCollection"/> class.
        /// </summary>
        /// <param name="list">A collection of initial binding nodes.</param>
        public BindingCollection(List<IBindingNode> list)
            : base(list)
        {
            this.NewBindingMode = BindingMode.Actived;
        }


        #endregion .ctor


        #region public properties

        /// <summary>
        /// Gets or sets the initial <see cref="BindingMode" />  for new added <see cref="LambdaBinding" /> instances, which will 
        /// be wrapped into <see cref="IBindingNode" />.
        /// Default value is <see cref="BindingMode.Actived" />
        /// </summary>
        public BindingMode NewBindingMode { get; set; }


        #endregion public properties


        #region public methods



        /// <summary>
        /// This wraps a binding that was built elsewhere and is already live. NewBindingMode is not
        /// applied, and the node takes over disposal of the binding. A null binding throws in the
        /// node constructor before anything is added.
        /// </summary>
        public IBindingNode Add(LambdaBinding binding)
        {
            var newNode = new LambdaBindingNode(binding);
            this.Add(newNode);
            return newNode;
        }



        #region add one way


        /// <summary>
        /// Adds a one way <see cref="LambdaBinding{T,T}"/> instance as 
        /// new <see cref="IBindingNode"/> whith an intial update.
        /// </summary>
        /// <typeparam name="T">The type of the source and target.</typeparam>
        /// <param name="source">The source expression.</param>
        /// <param name="target">The target expression.</param>
        /// <param name="defaultValue">The value that will be set using the target setter in case of a broken connection.</param>
        /// <returns>The new added node.</returns>
        public IBindingNode AddOneWay<T>(Expression<Func<T>> source, Expression<Func<T>> target, T defaultValue = default(T))
        {
            // Both converters are null, so a manual update casts the source value straight to T.
            return this.Add<T, T>(source, target, false, null, null, defaultValue);
        }


        /// <summary>
        /// Adds a one way <see cref="LambdaBinding{SourceType,TargetType}"/> instance as 
        /// new <see cref="IBindingNode"/> wiht an instial update.
        /// </summary>
        /// <typeparam name="SourceType">The type of the source.</typeparam>
        /// <typeparam name="TargetType">The type of the target.</typeparam>
        /// <param name="source">The source expression.</param>
        /// <param name="target">The target expression.</param>
        /// <param name="forwardConverter">The converter.</param>
        /// <param name="defaultValue">The value that will be set using the target setter in case of a broken connection.</param>
        /// <returns>The new added node.</returns>
        public IBindingNode AddOneWay<SourceType, TargetType>(
            Expression<Func<SourceType>> source,
            Expression<Func<TargetType>> target,
            Func<SourceType, TargetType> forwardConverter,
            TargetType defaultValue = default(TargetType))
        {
            // The reverse converter is null because a one-way binding never writes back to the
            // source.
            return this.Add(source, target, false, forwardConverter, null, defaultValue);
        }
        #endregion add one way


        #region add two way



        /// <summary>
        /// Adds a two way <see cref="LambdaBinding{T,T}"/> instance as 
        /// new <see cref="IBindingNode"/> whith an intial update.
        /// </summary>
        /// <typeparam name="T">The type of the source and target.</typeparam>
        /// <param name="source">The source expression.</param>
        /// <param name="target">The target expression.</param>
        /// <param name="defaultValue">The value that will be set using the target setter in case of a broken connection.</param>
        /// <returns>The new added node.</returns>
        public IBindingNode AddTwoWay<T>(Expression<Func<T>> source, Expression<Func<T>> target, T defaultValue = default(T))
        {
            // Two-way with no converters: values pass unchanged in both directions.
            return this.Add<T, T>(source, target, true, null, null, defaultValue);
        }


        /// <summary>
        /// Adds a two way <see cref="LambdaBinding{SourceType,TargetType}"/> instance as 
        /// new <see cref="IBindingNode"/> whith an intial update.
        /// </summary>
        /// <typeparam name="SourceType">The type of the source.</typeparam>
        /// <typeparam name="TargetType">The type of the target.</typeparam>
        /// <param name="source">The source expression.</param>
        /// <param name="target">The target expression.</param>
        /// <param name="forwardConverter">The converter used to convert the value assigned to <paramref name="source"/> into 
        /// the value of the <paramref name="target"/></param>
        /// <param name="reverseConverter">the conmverter used to convert <typeparamref name="TargetType"/> values back 
        /// into <typeparamref name="SourceType"/></param>
        /// <param name="defaultValue">The value that will be set using the target setter in case of a broken connection.</param>
        /// <returns>The new added node.</returns>
        public IBindingNode AddTwoWay<SourceType, TargetType>(
            Expression<Func<SourceType>> source,
            Expression<Func<TargetType>> target,
            Func<SourceType, TargetType> forwardConverter,
            Func<TargetType, SourceType> reverseConverter,
            TargetType defaultValue = default(TargetType))
        {
            return this.Add(source, target, true, forwardConverter, reverseConverter, defaultValue);
        }


        #endregion add two way



        #endregion public methods


        #region protected methods
        /// <summary>
        /// Every typed Add method funnels through here. The descriptor is kept by the node so the
        /// binding can be recreated each time the node is reactivated.
        /// </summary>
        protected LambdaBindingNode<SourceType, TargetType> Add<SourceType, TargetType>(
            Expression<Func<SourceType>> source,
            Expression<Func<TargetType>> target,
            bool isTwoWay,
            Func<SourceType, TargetType> forwardConverter,
            Func<TargetType, SourceType> reverseConverter,
            TargetType defaultValue)
        {
            var newNode = new LambdaBindingNode<SourceType, TargetType>(
                new LambdaBindingDescriptor<SourceType, TargetType>(source, target, isTwoWay, defaultValue, forwardConverter, reverseConverter));

            // The mode is set before the node is added. Activation therefore happens before
            // CollectionChanged is raised, and if CreateBinding throws, the node never enters the
            // collection. With Deactivated the setter sees no change and does nothing.
            newNode.Mode = this.NewBindingMode;
            this.Add(newNode);

            return newNode;
        }

        #endregion protected methods

    }
}
