using System.Collections.Generic;

namespace SELLELOR.Controller.SoapController.ValueObject
{
    /// <summary>
    /// One scan workflow on a device: its number, name, owner and publicity, the PC folder it
    /// sends to, and its scan settings. The workflow template file writes the enum members by
    /// name and parses them back, so their spelling is part of that file's format.
    /// </summary>
    public class WorkflowSettingsValue
    {
        public enum Publicity
        {
            PRIVATE,
            PUBLIC,
            NONE
        }

        public enum OwnerType
        {
            NETWORK_USER,
            LOCAL_USER,
            UNKNOWN
        }

        public enum AccessPermission
        {
            PASSWORD,
            FREE
        }

        /// <summary>
        /// The device screens the workflow is shown on. The application platform has the copy,
        /// fax, send and Internet fax screens; the sheet extension its own set.
        /// </summary>
        public enum DisplaySheet
        {
            AddToHome,
            Workflow,
            SetUp,
            Quickset,
            Setting,
            Scan,
            CopySheet,
            FaxSheet,
            SendSheet,
            SendFileSheet,
            IFaxSheet,
            InternetFaxSheet = IFaxSheet
        }

        public enum ImageMode
        {
            IMAGE_BINARY
        }

        public enum Resolution
        {
            _200
        }

        public enum OnOff
        {
            ON,
            OFF
        }

        public enum FileType
        {
            Tiff
        }

        public enum OriginalImage
        {
            TEXT
        }

        public enum JpegImage
        {
        }

        public enum HighCompressionPDFQuality
        {
        }

        public enum IndexCategory
        {
            SELECT_FINAL_DESTINATION,
            SELECT_ITEM_FROM_LIST,
            ENTER_META_DATA,
            ENTER_TEXT,
            NONE
        }

        public struct CommonSettings
        {
            public Resolution resolution;
            public string sFileName;
            public OnOff bOutputPerPage;
            public OnOff bContinueScan;
        }

        public struct BlackAndWhite
        {
            public FileType fileType;
            public OriginalImage originalImage;
        }

        public struct ColorGrayscale
        {
            public FileType fileType;
            public JpegImage jpegImage;
            public OriginalImage originalImage;
            public HighCompressionPDFQuality highCompressPDF;
        }

        /// <summary>
        /// One item the device asks for when the workflow runs (a destination, a list choice, a
        /// text), with the items of its list.
        /// </summary>
        public struct WorkflowData
        {
            public string sItemName;
            public IndexCategory indexCategory;
            public string sInstructionMessage;
            public OnOff bMultipleSelected;
            public OnOff bMustSelect;
            public OnOff bNewItem;
            public List<string> itemDataList;
        }

        public int WorkflowNumber { get; set; }
        public string WorkflowName { get; set; }
        public string OwnerName { get; set; }
        public OwnerType OwnerTypeData { get; set; }
        public Publicity PublicityData { get; set; }
        public AccessPermission AccessPermissionData { get; set; }
        public string SharePassword { get; set; }
        public bool WorkflowPasswordSpecified { get; set; }
        public string IPAddress { get; set; }
        public string ShareFolder { get; set; }
        public string LoginUserName { get; set; }
        public string LoginPassword { get; set; }
        public bool LoginUserPasswordSpecified { get; set; }
        public ImageMode ImageModeData { get; set; }
        public CommonSettings CommonSettingsData { get; set; }
        public BlackAndWhite BlackAndWhiteData { get; set; }
        public ColorGrayscale ColorGrayscaleData { get; set; }
        public List<DisplaySheet> DisplaySheetList { get; set; }
        public List<WorkflowData> WorkFlowList { get; set; }

        /// <summary>A copy that shares the lists with this value.</summary>
        public WorkflowSettingsValue Clone()
        {
            return (WorkflowSettingsValue)MemberwiseClone();
        }
    }
}
