/*
 * Checks that SupportModels takes Workflow_Max per base model from the shipped model list, and
 * gives 0 for an unlisted model.
 */
using SELLELOR.Data.SupportModels;
using Xunit;

namespace MainDialog.Tests
{
    public class SupportModelsTests
    {
        [Fact]
        public void WorkflowMaxComesFromTheShippedModelList()
        {
            Assert.Equal(50, new SupportModels("MFP-4020").Workflow_Max);
            Assert.Equal(100, new SupportModels("MFP-5030").Workflow_Max);
            Assert.Equal(0, new SupportModels("MFP-9999").Workflow_Max);
        }
    }
}
