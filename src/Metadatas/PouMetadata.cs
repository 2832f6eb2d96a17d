using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

// SoMachineBasic dependencies
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Metadatas
{
    /// <summary>
    /// Store the metadata used in the PouTokens Dictionary
    /// </summary>
    [Serializable]
    public class PouMetadata
    {
        #region Constructor and Init

        /// <summary>
        /// Initializes a new instance of the <see cref="PouMetadata"/> class.
        /// </summary>
        public PouMetadata()
        {
            // SrNumber defaults to -1 so that a unit which is not an SR unit can be told apart
            // from SR number 0.
            this.Rungs = new List<RungMetadata>();
            this.SrNumber = -1;
        }
        #endregion

        #region Public Property

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Rungs.
        /// </summary>
        /// <value>The Rungs.</value>
        public List<RungMetadata> Rungs
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the comment of the Pou
        /// </summary>
        /// <value>The comment.</value>
        public string Comment
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SR number if the Pou is SR pou.
        /// </summary>
        /// <value>The SR number.</value>
        public int SrNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the section number.
        /// </summary>
        /// <value>The section number.</value>
        public int SectionNumber
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// Store the metadata used in the UserfunctionpouTokens Dictionary
    /// </summary>
    [Serializable]
    public class UserFunctionPouMetadata : PouMetadata
    {
        #region Constructor and Init

        /// <summary>
        /// Initializes a new instance of the <see cref="UserFunctionPouMetadata"/> class.
        /// </summary>
        public UserFunctionPouMetadata()
        {
            // Starts empty so user function objects can be added at once.
            this.UserFunctionObjects = new List<UserFunctionObject>();
        }
        #endregion
        #region Public Property

        /// <summary>
        /// Gets or sets the user function objects.
        /// </summary>
        /// <value>
        /// The user function objects.
        /// </value>
        public List<UserFunctionObject> UserFunctionObjects
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the index of the pou.
        /// </summary>
        /// <value>
        /// The index of the pou.
        /// </value>
        public int PouIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password
        {
            // Kept as a plain string in a serializable record.
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the depth.
        /// </summary>
        /// <value>
        /// The depth.
        /// </value>
        public int Depth
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// Store the metadata used in the UserfunctionblockpouTokens Dictionary
    /// </summary>
    [Serializable]
    public class UserFunctionBlockPouMetadata : UserFunctionPouMetadata
    {
        #region Constructor and Init

        /// <summary>
        /// Initializes a new instance of the <see cref="UserFunctionBlockPouMetadata"/> class.
        /// </summary>
        public UserFunctionBlockPouMetadata()
            : base()
        {
            // The base constructors run first, so Rungs, SrNumber and UserFunctionObjects are
            // already set when these collections are created.
            this.Inputs = new ObservableCollection<UserDefineFunctionBlockInput>();
            this.Outputs = new ObservableCollection<UserDefineFunctionBlockOutput>();
            this.InputObjects = new ObservableCollection<UserFunctionWordObject>();
            this.OutputObjects = new ObservableCollection<UserFunctionWordObject>();
            // Starts empty so template blocks can be appended without a check.
            this.TemplateFunctionBlocks = new List<TemplateFunctionBlock>();
        }
        #endregion

        #region Public Property
        /// <summary>
        /// Gets or sets the index of the UDFB pou.
        /// </summary>
        /// <value>
        /// The index of the UDFB pou.
        /// </value>
        public int UdfbPouIndex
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
        /// Gets or sets the template function blocks.
        /// </summary>
        /// <value>
        /// The template function blocks.
        /// </value>
        public List<TemplateFunctionBlock> TemplateFunctionBlocks
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// Store the metadata used in the GrafcetNodePou Dictionary
    /// </summary>
    [Serializable]
    public class GrafcetNodePouMetadata : PouMetadata
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetNodePouMetadata"/> class.
        /// </summary>
        public GrafcetNodePouMetadata()
        {
            // -1 marks a node whose chart index has not been assigned.
            this.Index = -1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetNodePouMetadata"/> class.
        /// </summary>
        public GrafcetNodePouMetadata(PouMetadata pouMetadata)
            : this()
        {
            // Copies the base fields from an existing record; Index stays -1 from the chained
            // constructor and IsTransition stays false.
            this.Name = pouMetadata.Name;
            // The Rungs list is shared with the source, not copied, so edits to either list show
            // in both.
            this.Rungs = pouMetadata.Rungs;
            this.Comment = pouMetadata.Comment;
            this.SrNumber = pouMetadata.SrNumber;
            this.SectionNumber = pouMetadata.SectionNumber;
        }

        #region Public Property

        /// <summary>
        /// Gets or sets if true then element is transition else step
        /// </summary>
        /// <value><c>true</c> if the element is a transition; otherwise, <c>false</c>.</value>
        public bool IsTransition
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the row coordinate of the element.
        /// </summary>
        /// <value>The row coordinate.</value>
        public int Row
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Column coordinate of the element.
        /// </summary>
        /// <value>The Column coordinate.</value>
        public int Column
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the the specific index of the indexchart.
        /// </summary>
        /// <value>The index.</value>
        public int Index
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// Store the metadata used in the GrafecetPou Dictionary
    /// </summary>
    [Serializable]
    public class GrafcetPouMetadata
    {
        #region Constructor and Init

        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetPouMetadata"/> class.
        /// </summary>
        public GrafcetPouMetadata()
        {
            // The setter is private, so this list is the only one this record ever holds; callers
            // add to it and never replace it.
            this.GrafcetNodePouMetadatas = new List<GrafcetNodePouMetadata>();
        }
        #endregion

        #region Public Property
        /// <summary>
        /// Gets or sets the grafcet number.
        /// </summary>
        /// <value>The grafcet number.</value>
        public int GrafcetNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the comment of the Pou
        /// </summary>
        /// <value>The comment.</value>
        public string Comment
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the grafcet node pou metadatas.
        /// </summary>
        /// <value>The grafcet node pou metadatas.</value>
        public List<GrafcetNodePouMetadata> GrafcetNodePouMetadatas
        {
            get;
            private set;
        }
        #endregion
    }
}
