/*
 * Builds printable formula trees for concrete edge and cone failure checks. Each method nests
 * Operation nodes: Operand1 is a symbol, Operator is a separator such as "=", Dot or ";", and
 * Operand2 holds the rest of the expression. The edge-failure method assembles a product of V_b
 * and the Psi factors, and the direction flags and isVcb90 choose the left-hand symbol and some of
 * the factors. The combined-load methods state the governing value as a "= min" over two or three
 * resistances. The methods only read the shared symbol properties and m_proofProvider.
 */
namespace VALDEZO.Printing.Long
{
	#region using

	using FentaVan.Formula;
	using FentaVan.Printing;
	using FentaVan.Printing.Table;
	using SellaVia.Log;
	using System;
	using VALDEZO.Contracts;

	#endregion

	///<summary>
	///   打印专题的基础类.
	///</summary>
	internal partial class SpecificPrintingSubjectICCBase : ASpecificPrintingSubjectBase
	{
		#region Methods

		#region Protected

		#region Methods

		/// <summary>
		/// y is tested before x, so when both are true the y form is built. When neither is true,
		/// the general V_cb form comes back, and there isVcb90 only changes the left-hand symbol.
		/// </summary>
		protected IOperand GetConcreteEdgeFailureFormula(bool isVcb90 = false, bool y = false, bool x = false)
		{
			// The area ratio A_Vc / A_Vc0 is placed only into the x formula.
			Operation sAnco_AncPsiRcPsiHsCss = new Operation()
			{
				Operand1 = new VarnameOperand() { Name = "A", Index = "Vc" },
				Operator = "/",
				Operand2 = new VarnameOperand() { Name = "A", Index = "Vc0" },
			};
			if (y)
			{
				IOperand v_b = this.V_b;
				// In the 90° case the base term becomes 2.5 · V_b instead of V_b.
				if (isVcb90)
				{
					v_b = new Operation()
					{
						Operand1 = new VarnameOperand() { Name = 2.5.ToString() },
						Operator = Dot,
						Operand2 = v_b,
					};
				}

				Operation result1y = new Operation()
				{
					Operand1 = isVcb90 ? V_cb1_y : this.V_cb_y,
					Operator = "="
				};
				// g, i and k refer to the same nodes as result1y, h and j. Filling their Operand2
				// below therefore links the chain result1y = v_b · (Psi_coV · (Psi_cV · tail)).
				Operation g = result1y;
				Operation h = new Operation()
				{
					Operand1 = v_b,
					Operator = Dot
				};
				Operation i = h;
				Operation j = new Operation()
				{
					Operand1 = Psi_coV,
					Operator = Dot
				};
				Operation k = j;
				Operation op = new Operation()
				{
					Operand1 = Psi_cV,
					Operator = Dot
				};
				// In the 90° case Psi_sV is dropped, so the tail is just Psi_hV. Otherwise the
				// tail is Psi_hV · Psi_sV.
				op.Operand2 = isVcb90 ? Psi_hV : new Operation
				{
					Operand1 = Psi_hV,
					Operator = Dot,
					Operand2 = Psi_sV,
				};
				// These three assignments are the only place where the chain's Operand2 links are
				// set, from the innermost node outward.
				k.Operand2 = op;
				i.Operand2 = j;
				g.Operand2 = i;
				return result1y;
			}
			else if (x)
			{
				if (isVcb90)
				{
					// In the 90° case the area ratio is wrapped as 2 · (A_Vc / A_Vc0).
					sAnco_AncPsiRcPsiHsCss = new Operation()
					{
						Operand1 = new VarnameOperand() { Name = "2" },
						Operator = Dot,
						Operand2 = sAnco_AncPsiRcPsiHsCss,
					};
				}

				//  剪切方向的混凝土锥体破坏受剪承载力设计值 V_cb x
				Operation op = new Operation()
				{
					Operand1 = Psi_ecV,
					Operator = Dot,
					Operand2 = new Operation()
					{
						Operand1 = Psi_edV,
						Operator = Dot,
						Operand2 = new Operation
						{
							Operand1 = Psi_cV,
							Operator = Dot,
							Operand2 = Psi_hV
						}
					}
				};
				// The result reads V_cb_x = ratio · (V_b · (Psi_ecV · (Psi_edV · (Psi_cV ·
				// Psi_hV)))). V_b appears here unscaled, unlike in the y branch.
				return new Operation()
				{
					Operand1 = isVcb90 ? V_cb1_x : this.V_cb_x,
					Operator = "=",
					Operand2 = new Operation
					{
						Operand1 = sAnco_AncPsiRcPsiHsCss,
						Operator = Dot,
						Operand2 = new Operation()
						{
							Operand1 = V_b,
							Operator = Dot,
							Operand2 = op
						}
					}
				};
			}
			else
			{
				//  剪切方向的混凝土锥体破坏受剪承载力设计值 V_cb
				return new Operation()
				{
					Operand1 = isVcb90 ? m_proofProvider.Vcb90 : m_proofProvider.Vcb,
					Operator = "=",
					Operand2 = new Operation
					{
						Operand1 = V_b,
						Operator = Dot,
						Operand2 = new Operation()
						{
							Operand1 = Psi_sV,
							Operator = Dot,
							Operand2 = new Operation
							{
								Operand1 = Psi_coV,
								Operator = Dot,
								Operand2 = new Operation
								{
									Operand1 = Psi_cV,
									Operator = Dot,
									Operand2 = Psi_hV
								}
							}
						}
					}
				};
			}
		}

		/// <summary>
		/// 拉拔作用下基材相关混凝土锥体破坏 等拉承载力的计算.
		/// </summary>
		protected IOperand GetConcreteCombinedLoadsNncFormula() // 拉拔作用下基材相关混凝土锥体破坏 等拉承载力的计算
		{
			// The inner ";" node, with enclosing marks set, holds the argument list, giving
			// Phi_Nnc = min(Phi_Ncb; Phi_Npn).
			return new Operation
			{
				Operand1 = Phi_Nnc,
				Operator = "= min",
				Operand2 = new Operation { Operand1 = Phi_Ncb, Operator = ";", Operand2 = Phi_Npn, HasEnclosingMarks = true },
			};
		}

		/// <summary>
		/// 考虑边缘约束时，混凝土边缘剪切引入的荷载值.
		/// </summary>
		protected IOperand GetConcreteCombinedLoadsVncFormula(bool x = false, bool y = false)
		{
			// x is tested before y, and with neither flag the undirected symbols are used. All
			// three branches share the shape min(Phi_Vcb; Phi_Vcb90; Phi_Vcp).
			if (x)
			{
				// The three arguments nest from the right, and only the outer ";" node sets
				// HasEnclosingMarks, so the marks enclose the whole three-item list.
				return new Operation
				{
					Operand1 = Phi_Vnc_x,
					Operator = "= min",
					Operand2 = new Operation
					{
						Operand1 = Phi_Vcb_x,
						Operator = ";",
						Operand2 = new Operation
						{
							Operand1 = Phi_Vcb90_x,
							Operator = ";",
							Operand2 = Phi_Vcp_x
						},
						HasEnclosingMarks = true,
					},
				};
			}
			else if (y)
			{
				return new Operation
				{
					Operand1 = Phi_Vnc_y,
					Operator = "= min",
					Operand2 = new Operation
					{
						Operand1 = Phi_Vcb_y,
						Operator = ";",
						Operand2 = new Operation
						{
							Operand1 = Phi_Vcb90_y,
							Operator = ";",
							Operand2 = Phi_Vcp_y
						},
						HasEnclosingMarks = true,
					},
				};
			}
			else
			{
				return new Operation
				{
					Operand1 = Phi_Vnc,
					Operator = "= min",
					Operand2 = new Operation
					{
						Operand1 = Phi_Vcb,
						Operator = ";",
						Operand2 = new Operation
						{
							Operand1 = Phi_Vcb90,
							Operator = ";",
							Operand2 = Phi_Vcp
						},
						HasEnclosingMarks = true,
					},
				};
			}
		}

		#endregion

		#endregion

		#endregion
	}
}
