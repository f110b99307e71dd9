/*
 * Tags each document type with a GUID string in its Description attribute rather than a readable
 * label.
 */
using System.ComponentModel;

namespace DalteRen.Medic.Enums {
    /// <summary>
    /// Values are implicit, 0 to 6 in declaration order, so inserting or reordering members shifts
    /// the numbers while each GUID stays with its member.
    /// </summary>
    public enum VigieADocumentType {
        [Description("105dc9e6-aafd-4952-a61b-0885af596ccf")]
        Recall,
        [Description("3087be5e-5475-49db-b22c-4ba5d2edceea")]
        SupplyBottleneck,
        [Description("44385f25-7abb-4e56-b533-d40c444a51a7")]
        VigieMessage,
        [Description("5b7d7f18-00ec-45ca-ba77-43cc3a8f7ade")]
        Prac,
        [Description("7c245836-d9d3-44c2-be63-bd90bd2cde4e")]
        RoteHandBrief,
        [Description("98996c26-fcec-4865-ae09-f54bef4bf35e")]
        PharmaChange,
        [Description("db0b0dd8-1379-495a-af10-c3f5e9a85c02")]
        BlaueHandBrief
    }
}
