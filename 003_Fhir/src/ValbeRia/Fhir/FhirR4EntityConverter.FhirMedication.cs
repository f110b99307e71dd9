/*
 * Converts internal medication entities into FHIR R4 Medication resources: a free-text variant, a
 * PZN variant and a DiGA variant, plus per-ingredient components. The PZN conversion first runs
 * the free-text conversion on the same object. It then appends its own extensions and replaces
 * Code and, when a form is given, Form, so whatever the free-text pass put there is lost. The DiGA
 * conversion builds its resource independently and nests all optional data under one parent
 * extension. Each resource stamps Meta.LastUpdated with the local DateTime.Now and writes its
 * profile as profile|version.
 */
using Hl7.Fhir.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GalsavanFramework.Extensions;
using ValbeRia.Fhir.Entities.Base;
using ValbeRia.Fhir.Entities.R4;
using ValbeRia.Fhir.Entities.R4.Helper;

namespace ValbeRia.Fhir
{
	public partial class FhirR4EntityConverter
	{
		/// <summary>
		/// Builds the resource in a fixed sequence: base fields, then the category, vaccine and
		/// over-the-counter extensions, then the HMV block, then the description coding, then Form.
		/// The order of these checks is the order of the Extension and Code.Coding entries.
		/// Code.Text can be written up to three times, so the last non-empty source wins.
		/// </summary>
		public Medication FhirMedication( GalsavanMedicationFreeText galsavanMedicationFreeText )
		{
			var medication = new Medication
			{
				Id = galsavanMedicationFreeText.Identifier,
				Meta = new Meta
				{
					Profile = new List<string>
					{
						$"{galsavanMedicationFreeText.Profile}|{galsavanMedicationFreeText.ProfileVersion}"
					},
					LastUpdated = DateTime.Now
				},
				Code = new CodeableConcept
				{
					Text = galsavanMedicationFreeText.Description
				}
			};

			// The enum is cast to its integer and padded to two digits with "D2", so a value of 1
			// becomes "01" while 12 stays "12".
			if( galsavanMedicationFreeText.MedicationCategoryCode != null )
			{
				medication.Extension.Add( new Extension
				{
					Url = GalsavanMedicationFreeText.ExtensionUrlMedicationCategory,
					Value = new Coding
					{
						System = GalsavanMedicationFreeText.SystemUrlMedicationCategory,
						Code = ((int) galsavanMedicationFreeText.MedicationCategoryCode.Value).ToString( "D2" )
					}
				} );
			}

			// Only a null flag is skipped; an explicit false is still written as an extension, and
			// the same holds for the over-the-counter flag below.
			if( galsavanMedicationFreeText.IsMedicationVaccine != null )
			{
				medication.Extension.Add( new Extension
				{
					Url = GalsavanMedicationFreeText.ExtensionUrlMedicationVaccine,
					Value = new FhirBoolean( galsavanMedicationFreeText.IsMedicationVaccine.Value )
				} );
			}

			if( galsavanMedicationFreeText.IsOverTheCounter != null )
			{
				medication.Extension.Add( new Extension
				{
					Url = GalsavanMedicationFreeText.ExtensionUrlIsOverTheCounter,
					Value = new FhirBoolean( galsavanMedicationFreeText.IsOverTheCounter.Value )
				} );
			}

			// The HMV classification code gates the whole block. Product code, condition,
			// justification and period are ignored when it is null or empty, even if they are set.
			if( !galsavanMedicationFreeText.HmvClassificationCode.IsNullOrEmpty() )
			{
				// HmvProductName survives as Code.Text only when Description is empty, because the
				// description step further down overwrites Code.Text.
				medication.Code.Text = galsavanMedicationFreeText.HmvProductName;
				medication.Code.Coding.Add( new Coding
				{
					System = GalsavanEntity.SystemUrlHmvClassificationCode,
					Code = galsavanMedicationFreeText.HmvClassificationCode
				} );

				// The product code is nullable; when present, its value is written as text in a
				// second coding after the classification coding.
				if( galsavanMedicationFreeText.HmvProductCode != null )
				{
					medication.Code.Coding.Add( new Coding
					{
						System = GalsavanEntity.SystemUrlHmvProductCode,
						Code = galsavanMedicationFreeText.HmvProductCode.Value.ToString()
					} );
				}

				if( !galsavanMedicationFreeText.HmvCondition.IsNullOrEmpty() )
				{
					medication.Extension.Add( new Extension
					{
						Url = GalsavanEntity.ExtensionUrlHmvCondition,
						Value = new FhirString( galsavanMedicationFreeText.HmvCondition )
					} );
				}

				if( !galsavanMedicationFreeText.HmvJustification.IsNullOrEmpty() )
				{
					medication.Extension.Add( new Extension
					{
						Url = GalsavanEntity.ExtensionUrlHmvJustification,
						Value = new FhirString( galsavanMedicationFreeText.HmvJustification )
					} );
				}

				if( !galsavanMedicationFreeText.HmvPeriod.IsNullOrEmpty() )
				{
					medication.Extension.Add( new Extension
					{
						Url = GalsavanEntity.ExtensionUrlHmvPeriod,
						Value = new FhirString( galsavanMedicationFreeText.HmvPeriod )
					} );
				}
			}

			// Replaces any HMV product name in Code.Text and appends the description coding after
			// any HMV codings, with CodeDescription as its code.
			if( !galsavanMedicationFreeText.Description.IsNullOrEmpty() )
			{
				medication.Code.Text = galsavanMedicationFreeText.Description;
				medication.Code.Coding.Add( new Coding
				{
					System = GalsavanMedicationFreeText.SystemUrlDescription,
					Code = galsavanMedicationFreeText.CodeDescription
				} );
			}

			// The free-text form is carried only as plain text, with no coding.
			if( !galsavanMedicationFreeText.Form.IsNullOrEmpty() )
			{
				medication.Form = new CodeableConcept
				{
					Text = galsavanMedicationFreeText.Form
				};
			}

			return medication;
		}

		/// <summary>
		/// Extends the free-text result with PZN data. Code is rebuilt from the PZN and TradeName,
		/// dropping the HMV and description codings set by the first pass. The extensions from that
		/// pass are kept, and the PZN extensions are appended after them.
		/// </summary>
		public Medication FhirMedication( GalsavanMedicationPZN galsavanMedicationPZN )
		{
			// The cast makes overload resolution pick the free-text conversion instead of calling
			// this method again.
			var medication = FhirMedication( (GalsavanMedicationFreeText) galsavanMedicationPZN );
			// The category extension is always added and uses only static values, so it is the
			// same for every PZN medication.
			medication.Extension.Add( new Extension
			{
				Url = GalsavanMedicationPZN.ExtensionUrlCategory,
				Value = new CodeableConcept
				{
					Coding = new List<Coding>
					{
						new Coding
						{
							Code = GalsavanMedicationPZN.CodeCategory,
							Display = GalsavanMedicationPZN.DisplayCategory,
							System = GalsavanMedicationPZN.SystemUrlCategory,
							Version = GalsavanMedicationPZN.VersionCategory,
						}
					}
				}
			} );
			if( galsavanMedicationPZN.Avp != null )
			{
				// Code and Unit both take the same constant; the numeric value comes from Avp.
				medication.Extension.Add( new Extension
				{
					Url = GalsavanEntity.ExtensionUrlAvp,
					Value = new Quantity
					{
						Code = GalsavanEntity.CodePackageExtensionAvp,
						Unit = GalsavanEntity.CodePackageExtensionAvp,
						System = GalsavanEntity.SystemUriPackage_ExtensionAvp,
						Value = galsavanMedicationPZN.Avp
					}
				} );
			}

			// A NormSize of 0 adds nothing; any other value is written as its ToString text inside
			// a FHIR code.
			if( galsavanMedicationPZN.NormSize != 0 )
			{
				medication.Extension.Add( new Extension
				{
					Url = GalsavanMedicationFreeText.ExtensionUrlNormSize,
					Value = new Code( galsavanMedicationPZN.NormSize.ToString() )
				} );
			}

			// Assigning a new CodeableConcept, rather than adding a coding, discards everything
			// the free-text pass put into Code.
			medication.Code = new CodeableConcept
			{
				Coding = new List<Coding>
				{
					new Coding
					{
						Code = galsavanMedicationPZN.PZN,
						System = GalsavanMedicationPZN.SystemUrlPZN
					}
				},
				Text = galsavanMedicationPZN.TradeName,
			};

			// A given form replaces the text-only form from the free-text pass with a coded form
			// that has no text. When the form is empty, Form stays null, as it does in that pass.
			if( !galsavanMedicationPZN.Form.IsNullOrEmpty() )
			{
				medication.Form = new CodeableConcept
				{
					Coding = new List<Coding>
					{
						new Coding
						{
							System = GalsavanMedicationPZN.SystemUrlDosageForm,
							Code = galsavanMedicationPZN.Form
						}
					}
				};
			}

			// Declared before the null check but called only after it, because it reads Amount
			// without guarding it. The numerator's value goes into a packaging-size string
			// extension, not into Quantity.Value. So a numerator of 20 gives a null Value and an
			// extension holding "20". A null numerator leaves Code, Unit and that string null. The
			// denominator is the fixed GalsavanRatio value, and only when HasDenominator is set.
			Ratio CreateAmountRatio()
			{
				return new Ratio
				{
					Numerator = new Quantity
					{
						Code = galsavanMedicationPZN.Amount.Numerator?.Code,
						System = GalsavanEntity.SystemUrlQuantity,
						Unit = galsavanMedicationPZN.Amount.Numerator?.Unit,
						Extension = new List<Extension>
						{
							new Extension
							{
								Url = GalsavanMedicationPZN.ExtensionUrlPackagingSize,
								Value = new FhirString(  galsavanMedicationPZN.Amount.Numerator?.Value?.ToString() ),
							}
						},
					},
					Denominator = galsavanMedicationPZN.Amount.HasDenominator
						? new Quantity { Value = GalsavanRatio.DenominatorFixedValue }
						: null,
				};
			}

			if( galsavanMedicationPZN.Amount != null )
			{
				medication.Amount = CreateAmountRatio();
			}

			// Ingredients are converted one by one in list order; a null or empty list leaves
			// Ingredient untouched.
			if( galsavanMedicationPZN.Ingredients != null && galsavanMedicationPZN.Ingredients.Any() )
			{
				foreach( var galsavanIngredient in galsavanMedicationPZN.Ingredients )
				{
					medication.Ingredient.Add( FhirMedicationIngredientComponent( galsavanIngredient ) );
				}
			}

			return medication;
		}

		/// <summary>
		/// Builds the DiGA resource from scratch, without the free-text pass, and Code holds only
		/// the PZN coding with no text. Each optional value becomes a child of one parent
		/// extension, in the order of the checks below. That parent is added at the end even when
		/// it has no children.
		/// </summary>
		public Medication FhirMedication( GalsavanMedicationDiga galsavanMedicationDiga )
		{
			var medication = new Medication
			{
				Id = galsavanMedicationDiga.Identifier,
				Meta = new Meta
				{
					Profile = new List<string>
					{
						$"{galsavanMedicationDiga.Profile}|{galsavanMedicationDiga.ProfileVersion}"
					},
					LastUpdated = DateTime.Now
				},
				Code = new CodeableConcept
				{
					Coding = new List<Coding>
					{
						new Coding
						{
							Code = galsavanMedicationDiga.PZN,
							System = GalsavanMedicationPZN.SystemUrlPZN
						}
					}
				},
			};

			var digaExtension = new Extension
			{
				Url = GalsavanEntity.ExtensionUrlMedicationPZNDiGA,
				Extension = new List<Extension>()
			};

			// extension.code
			if( galsavanMedicationDiga.ExtensionCode != null )
			{
				digaExtension.Extension.Add( new Extension
				{
					Url = GalsavanMedicationFreeText.ExtensionUrlDigaCode,
					Value = new CodeableConcept
					{
						Coding = new List<Coding>
						{
							new Coding
							{
								System = galsavanMedicationDiga.ExtensionCode.System,
								Version = galsavanMedicationDiga.ExtensionCode.Version,
								Code = galsavanMedicationDiga.ExtensionCode.Code,
								Display = galsavanMedicationDiga.ExtensionCode.Display
							},
						},
						Text = galsavanMedicationDiga.ExtensionCode.Text
					}
				} );
			}

			// extension.expectedStartOfReimbursement.from
			if( galsavanMedicationDiga.ExpectedStartOfReimbursementFrom != null )
			{
				// The reimbursement start and end are two separate extensions, each holding a
				// Period with only Start or only End filled.
				digaExtension.Extension.Add( new Extension
				{
					Url = GalsavanMedicationFreeText.ExtensionUrlDigaExpectedStartOfReimbursementFrom,
					Value = new Period
					{
						StartElement = new FhirDateTime( galsavanMedicationDiga.ExpectedStartOfReimbursementFrom )
					}
				} );
			}

			// extension.expectedStartOfReimbursement.to
			if( galsavanMedicationDiga.ExpectedStartOfReimbursementTo != null )
			{
				digaExtension.Extension.Add( new Extension
				{
					Url = GalsavanMedicationFreeText.ExtensionUrlDigaExpectedStartOfReimbursementTo,
					Value = new Period
					{
						EndElement = new FhirDateTime( galsavanMedicationDiga.ExpectedStartOfReimbursementTo )
					}
				} );
			}

			// extension.dispensable
			if( galsavanMedicationDiga.Dispensable != null )
			{
				digaExtension.Extension.Add( new Extension
				{
					Url = GalsavanMedicationFreeText.ExtensionUrlDigaDispensable,
					Value = new FhirBoolean( galsavanMedicationDiga.Dispensable.Value )
				} );
			}

			// extension.additionalInformation
			if( galsavanMedicationDiga.AdditionalInformation != null )
			{
				digaExtension.Extension.Add( new Extension
				{
					Url = GalsavanMedicationFreeText.ExtensionUrlDigaAdditionalInformation,
					Value = new FhirString( galsavanMedicationDiga.AdditionalInformation )
				} );
			}

			// extension.billableContents
			if( galsavanMedicationDiga.BillableContents != null )
			{
				digaExtension.Extension.Add( new Extension
				{
					Url = GalsavanMedicationFreeText.ExtensionUrlDigaBillableContents,
					Value = new CodeableConcept
					{
						Coding = new List<Coding>
						{
							new Coding
							{
								System = galsavanMedicationDiga.BillableContents.System,
								Version = galsavanMedicationDiga.BillableContents.Version,
								Code = galsavanMedicationDiga.BillableContents.Code,
								Display = galsavanMedicationDiga.BillableContents.Display
							},
						},
						Text = galsavanMedicationDiga.BillableContents.Text
					}
				} );
			}

			// extension.versions
			if( galsavanMedicationDiga.Versions != null && galsavanMedicationDiga.Versions.Count > 0 )
			{
				// Each version becomes its own child extension under the same URL, in list order.
				foreach( var version in galsavanMedicationDiga.Versions )
				{
					digaExtension.Extension.Add( new Extension
					{
						Url = GalsavanMedicationFreeText.ExtensionUrlDigaVersions,
						Value = new ResourceReference { Reference = version.Reference, Display = version.Display }
					} );
				}
			}

			// Extension.digaelementStatus
			if( galsavanMedicationDiga.DigaStatus != null )
			{
				// The status container is attached only if at least one of its two flags is set,
				// so a non-null DigaStatus with both flags null adds nothing.
				var statusExtension = new Extension
				{
					Url = GalsavanMedicationFreeText.ExtensionUrlDigaelementStatus,
					Extension = new List<Extension>()
				};

				if( galsavanMedicationDiga.DigaStatus.StatusPermanent != null )
				{
					statusExtension.Extension.Add( new Extension
					{
						Url = GalsavanMedicationFreeText.ExtensionUrlDigaelementStatusStatusPermanent,
						Value = new FhirBoolean( galsavanMedicationDiga.DigaStatus.StatusPermanent.Value )
					} );
				}

				if( galsavanMedicationDiga.DigaStatus.StatusTemporary != null )
				{
					statusExtension.Extension.Add( new Extension
					{
						Url = GalsavanMedicationFreeText.ExtensionUrlDigaelementStatusStatusTemporary,
						Value = new FhirBoolean( galsavanMedicationDiga.DigaStatus.StatusTemporary.Value )
					} );
				}

				if( statusExtension.Extension.Count > 0 )
				{
					digaExtension.Extension.Add( statusExtension );
				}
			}

			// Extension.digaelementUsageRestriction
			if( galsavanMedicationDiga.DigaUsageRestriction != null )
			{
				// Same rule as for status: the container is attached only when a child was added,
				// so a restriction object with nothing set is dropped.
				var usageRestrictionExtension = new Extension
				{
					Url = GalsavanMedicationFreeText.ExtensionUrlDigaelementUsageRestriction,
					Extension = new List<Extension>()
				};

				// Extension*.observation
				if( galsavanMedicationDiga.DigaUsageRestriction.Observations != null && galsavanMedicationDiga.DigaUsageRestriction.Observations.Count > 0 )
				{
					// Adds one observation extension per entry, all sharing one URL.
					foreach( var observation in galsavanMedicationDiga.DigaUsageRestriction.Observations )
					{
						usageRestrictionExtension.Extension.Add( new Extension
						{
							Url = GalsavanMedicationFreeText.ExtensionUrlDigaelementUsageRestrictionObservation,
							Value = new CodeableConcept
							{
								Coding = new List<Coding>
								{
									new Coding
									{
										System = observation.System,
										Version = observation.Version,
										Code = observation.Code,
										Display = observation.Display
									},
								},
								Text = observation.Text
							}
						} );
					}
				}

				// usageRestriction.ageFrom = decimal?
				if( galsavanMedicationDiga.DigaUsageRestriction.AgeFrom != null )
				{
					usageRestrictionExtension.Extension.Add( new Extension
					{
						Url = GalsavanMedicationFreeText.ExtensionUrlDigaAgeFrom,
						Value = new FhirDecimal( galsavanMedicationDiga.DigaUsageRestriction.AgeFrom )
					} );
				}

				// usageRestriction.ageTo = decimal?
				if( galsavanMedicationDiga.DigaUsageRestriction.AgeTo != null )
				{
					usageRestrictionExtension.Extension.Add( new Extension
					{
						Url = GalsavanMedicationFreeText.ExtensionUrlDigaAgeTo,
						Value = new FhirDecimal( galsavanMedicationDiga.DigaUsageRestriction.AgeTo )
					} );
				}

				// usageRestriction.gender = string?
				if( galsavanMedicationDiga.DigaUsageRestriction.Gender != null )
				{
					usageRestrictionExtension.Extension.Add( new Extension
					{
						Url = GalsavanMedicationFreeText.ExtensionUrlDigaGender,
						Value = new FhirString( galsavanMedicationDiga.DigaUsageRestriction.Gender )
					} );
				}

				// usageRestriction.expiry = decimal?
				if( galsavanMedicationDiga.DigaUsageRestriction.Expiry != null )
				{
					usageRestrictionExtension.Extension.Add( new Extension
					{
						Url = GalsavanMedicationFreeText.ExtensionUrlDigaExpiry,
						Value = new FhirDecimal( galsavanMedicationDiga.DigaUsageRestriction.Expiry )
					} );
				}

				// usageRestriction.hospitalisation = bool?
				if( galsavanMedicationDiga.DigaUsageRestriction.Hospitalisation != null )
				{
					usageRestrictionExtension.Extension.Add( new Extension
					{
						Url = GalsavanMedicationFreeText.ExtensionUrlDigaHospitalisation,
						Value = new FhirBoolean( galsavanMedicationDiga.DigaUsageRestriction.Hospitalisation )
					} );
				}

				if( usageRestrictionExtension.Extension.Count > 0 )
				{
					digaExtension.Extension.Add( usageRestrictionExtension );
				}
			}

			medication.Extension.Add( digaExtension );

			return medication;
		}

		/// <summary>
		/// Maps one ingredient. Item gets the text when ItemText is set, and the coding only when
		/// both ItemCode and ItemSystem are set. An ItemCode without a system still makes Item a
		/// CodeableConcept, with no coding and possibly no text. Strength is set only when the
		/// numerator has both a code and a unit.
		/// </summary>
		private Medication.IngredientComponent FhirMedicationIngredientComponent( GalsavanIngredient galsavanIngredient )
		{
			var ingredientComponent = new Medication.IngredientComponent();

			if( !galsavanIngredient.ItemText.IsNullOrEmpty() )
			{
				ingredientComponent.Item = new CodeableConcept
				{
					Text = galsavanIngredient.ItemText
				};
			}

			if( !galsavanIngredient.ItemCode.IsNullOrEmpty() )
			{
				// Reuses the text concept from the step above, so text and coding end up in one
				// CodeableConcept.
				var codeableConcept = ingredientComponent.Item as CodeableConcept ?? new CodeableConcept();
				if( !galsavanIngredient.ItemCode.IsNullOrEmpty() && !galsavanIngredient.ItemSystem.IsNullOrEmpty() )
				{
					codeableConcept.Coding = new List<Coding>
					{
						new Coding
						{
							System = galsavanIngredient.ItemSystem,
							Code = galsavanIngredient.ItemCode,
						}
					};
				}

				ingredientComponent.Item = codeableConcept;
			}

			bool HasValidNumerator( GalsavanRatio ratio )
			{
				// A null ratio or numerator makes the lifted negation null, and null == true is
				// false, so missing parts count as invalid instead of throwing.
				return !ratio?.Numerator?.Code.IsNullOrEmpty() == true
					&& !ratio?.Numerator?.Unit.IsNullOrEmpty() == true;
			}

			bool HasValidDenominator( GalsavanRatio ratio )
			{
				// Unlike the numerator, the denominator is judged by its string Value and its
				// Unit; its code is not required.
				return !ratio?.Denominator?.Value.IsNullOrEmpty() == true
					&& !ratio?.Denominator?.Unit.IsNullOrEmpty() == true;
			}

			Quantity CreateNumeratorQuantity( GalsavanQuantity galsavanQuantity )
			{
				// The string value is parsed with the invariant culture and NumberStyles.Number,
				// so "1,000.5" yields 1000.5. Null or unparseable text such as "abc" yields 0
				// instead of failing.
				return new Quantity
				{
					Code = galsavanQuantity?.Code,
					System = GalsavanEntity.SystemUrlQuantity,
					Unit = galsavanQuantity?.Unit,
					Value = decimal.TryParse( galsavanQuantity?.Value, NumberStyles.Number, CultureInfo.InvariantCulture,
						out var result )
						? result
						: decimal.Zero
				};
			}

			Quantity CreateDenominatorQuantity( GalsavanQuantity galsavanQuantity )
			{
				// Parsed the same way as the numerator, but the denominator carries only Unit and
				// Value, with no code or system.
				return new Quantity
				{
					Unit = galsavanQuantity?.Unit,
					Value = decimal.TryParse( galsavanQuantity?.Value, NumberStyles.Number, CultureInfo.InvariantCulture,
						out var result )
						? result
						: decimal.Zero
				};
			}

			if( HasValidNumerator( galsavanIngredient.Strength ) )
			{
				var amountRatio = new Ratio
				{
					Numerator = CreateNumeratorQuantity( galsavanIngredient.Strength.Numerator ),
				};
				// Denominator precedence: an explicit valid one first, otherwise the fixed value
				// when HasDenominator is set, otherwise none.
				if( HasValidDenominator( galsavanIngredient.Strength ) )
				{
					amountRatio.Denominator = CreateDenominatorQuantity( galsavanIngredient.Strength.Denominator );
				}
				else if( galsavanIngredient.Strength.HasDenominator )
				{
					amountRatio.Denominator = new Quantity { Value = GalsavanRatio.DenominatorFixedValue };
				}

				ingredientComponent.Strength = amountRatio;
			}

			return ingredientComponent;
		}
	}
}
