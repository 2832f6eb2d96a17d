using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

// SoMachineBasic dependencies
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Metadatas
{
    /// <summary>
    /// Store the metadata used in the UserfunctionblockTokens Dictionary
    /// </summary>
    [Serializable]
    public class UserFunctionBlockMetadata
    {
        #region Constructor and Init
        /// <summary>
        /// Initializes a new instance of the <see cref="UserFunctionBlockMetadata"/> class.
        /// </summary>
        public UserFunctionBlockMetadata()
        {
            // Every collection starts empty so the record can be filled without null checks,
            // including after deserialization through this constructor.
            this.UserFunctionObjects = new ObservableCollection<UserFunctionObject>();
            this.Inputs = new ObservableCollection<UserDefineFunctionBlockInput>();
            this.Outputs = new ObservableCollection<UserDefineFunctionBlockOutput>();
            this.InputObjects = new ObservableCollection<UserFunctionWordObject>();
            this.OutputObjects = new ObservableCollection<UserFunctionWordObject>();
            // Holds function block instances local to the user function block.
            this.LocalFBInternalObjects = new ObservableCollection<InstanceFunctionBlock>();
        }

        #endregion
        #region Public Property

        /// <summary>
        /// Gets or sets the Addres.
        /// </summary>
        /// <value>The address.</value>
        public string Address
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the index of the UDFB.
        /// </summary>
        /// <value>The index of the UDFB.</value>
        public int UdfbIndex
        {
            // UdfbIndex identifies the block itself, while Index counts within its element type,
            // as the summary below describes.
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the specific index of the UDFB depending on the type it is. example : 
        ///     For any Standard Rung Elements(Output/Input/Sr) it will index on their respective
        ///     element types. for FFUdFB it will index on FFb count so on.
        /// </summary>
        /// <value>The index.</value>
        public int Index
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the symbol.
        /// </summary>
        /// <value>The symbol.</value>
        public string Symbol
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the user define function pou.
        /// </summary>
        /// <value>The name of the user define function pou.</value>
        public string UserDefineFunctionPouName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the user function objects.
        /// </summary>
        /// <value>
        /// The user function objects.
        /// </value>
        public ObservableCollection<UserFunctionObject> UserFunctionObjects
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the UDFB inputs.
        /// </summary>
        /// <value>
        /// The UDFB inputs.
        /// </value>
        public ObservableCollection<UserDefineFunctionBlockInput> Inputs
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the UDFB outputs.
        /// </summary>
        /// <value>
        /// The UDFB outputs.
        /// </value>
        public ObservableCollection<UserDefineFunctionBlockOutput> Outputs
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the input objects.
        /// </summary>
        /// <value>
        /// The input objects.
        /// </value>
        public ObservableCollection<UserFunctionWordObject> InputObjects
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the output objects.
        /// </summary>
        /// <value>
        /// The output objects.
        /// </value>
        public ObservableCollection<UserFunctionWordObject> OutputObjects
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the local fb internal objects.
        /// </summary>
        /// <value>
        /// The local fb internal objects.
        /// </value>
        public ObservableCollection<InstanceFunctionBlock> LocalFBInternalObjects
        {
            get;
            set;
        }
        #endregion
    }
}
