using System;
using System.Windows.Forms;

namespace RennoVia.Controls.Common
{
	/// <summary>
	/// VScrollBar version that supports long values
	/// </summary>
	public class LongVScrollBar: System.Windows.Forms.VScrollBar{
		private enum VScrollValues:int{
			SB_LINEUP = 0,
			SB_LINEDOWN = 1,
			SB_PAGEUP = 2,
			SB_PAGEDOWN = 3,
			SB_THUMBPOSITION = 4,
			SB_THUMBTRACK = 5,
			SB_TOP = 6,
			SB_BOTTOM = 7,
			SB_ENDSCROLL = 8 };
		// the message to recieve
		private const int WM_VSCROLL= 0x115;
		// the size of the ArrowButtons
		private const int ArrowButtonSize=16;

		// the settings of this LongVScrollBar
		private long _minimum;
		private long _maximum;
		private long _value;
		/// <summary>
		/// Number of long units per base step; used only when _shortRange is false, otherwise zero.
		/// </summary>
		private double _skale;
		private long _largeChange;

		/// <summary>
		/// True while Maximum - Minimum fits in an int, so base positions map to values by a plain
		/// offset.
		/// </summary>
		private bool _shortRange=true;
		/// <summary>
		/// Cleared while this class sets base.Value itself, so OnValueChanged does not overwrite
		/// _value with a rounded value converted back from the base.
		/// </summary>
		private bool _canUpdate=true;

		public LongVScrollBar():base(){
			_minimum=base.Minimum;
			_maximum=base.Maximum;
			_value=base.Value;
			_largeChange=base.LargeChange;
		}

		new public long Minimum{
			get{
				return _minimum;
			}
			set{
				UpdateLimits(value,_maximum);
			}
		}

		new public long Maximum{
			get{
				return _maximum;
			}
			set{
				UpdateLimits(_minimum,value);
			}
		}

		new public long Value{
			get{
				return _value;
			}
			set{
				UpdateValue(value);
			}
		}

		new public long LargeChange{
			get{
				return _largeChange;
			}
			set{
				// Zero is accepted and raised to one below; only negative values throw.
				if(value<0){
					throw new ArgumentException("LargeChange can't be less then 0");
				}
				if(value<1){
					value=1;
				}

				_largeChange=value;

				if(_largeChange>_maximum-_minimum){
					_largeChange=_maximum-_minimum;
				}

				// The requested value is converted, not the clamped _largeChange; in a long range
				// one page can be under one base step, so the result is held at no less than 1.
				int newLargeVal=FromSelfToBase(value);
				if(newLargeVal<1){
					newLargeVal=1;
				}
				base.LargeChange = newLargeVal;
			}
		}

		/// <summary>
		/// Update the settings of the base control according to the settings of this control
		/// </summary>
		private void UpdateLimits(long minimum, long maximum){
			//adjust the given parameters if they are incorrect
			if(minimum<0){
				// Negative limits are raised to zero, so this control never covers negative
				// values.
				minimum=0;
			}
			if(maximum<minimum){
				maximum=minimum;
			}

			//refresh the fields
			_minimum=minimum;
			_maximum=maximum;

			// Long ranges in the base control don't work, so we need to precalculate our value
			//
			if(maximum-minimum<Int32.MaxValue){
				//the range is short, we can set it in the base process,
				//no need in preprocessing
				_shortRange=true;
				// The base always runs from 0; Minimum is applied as an offset in FromBaseToSelf
				// and FromSelfToBase.
				base.Minimum = 0;
				base.Maximum= (int)(maximum-minimum);
				_skale=0;
			}else{
				//it's a long range, so we create a skale
				_shortRange=false;
				base.Minimum=0;
				base.Maximum=2147483646; // big number that is less then Int32.MaxValue
				// For example, a range of 4294967292 gives a scale of 2.0, so each base step is
				// two units of this control.
				_skale=(maximum-minimum)/2147483646.0;
			}

			//adjust the LargeChange setting so that it is possible to achive Maximum using it.
			if(_largeChange>_maximum-_minimum){
				_largeChange=_maximum-_minimum;
			}

			//update the value setting so that it lies between the new limits
			if(_value<_minimum){
				_value=_minimum;
				base.Value=base.Minimum;
				return;
			}
			if(_value>_maximum){
				_value=_maximum;
				base.Value=base.Maximum;
				return;
			}
			try{
				_canUpdate=false;
				base.Value = FromSelfToBase(_value);
			}finally{
				_canUpdate=true;
			}
		}
		/// <summary>
		/// Update the <see cref="Value"/> setting and base control setting accordingly
		/// </summary>
		private void UpdateValue(long value){
			// check the argument
			if(value<_minimum){
				throw new ArgumentException("Value is less then Minimum");
			}
			if(value>_maximum){
				throw new ArgumentException("Value is greater then Maximum");
			}

			//update the setting
			_value=value;
			try{
				_canUpdate=false;
				base.Value = FromSelfToBase(_value);
			}finally{
				_canUpdate=true;
			}
		}

		private long FromBaseToSelf(int v){
			if(_shortRange){
				return (long)v+(long)_minimum;
			}else{
				// The product is truncated, so in a long range not every value can be reached by
				// dragging the thumb.
				return (long)(_skale*v)+(long)_minimum;
			}
		}

		private int FromSelfToBase(long v){
			if(_shortRange){
				return checked((int)(v-_minimum));
			}else{
				// checked throws OverflowException instead of wrapping if the scaled result does
				// not fit in an int.
				return checked((int)((v-_minimum)/_skale));
			}
		}

		protected override void OnValueChanged(System.EventArgs e) {
			if(_canUpdate){
				_value=FromBaseToSelf(base.Value);
			}
			base.OnValueChanged (e);
		}
		
		

		protected override void WndProc(ref System.Windows.Forms.Message m) {			
			if(m.Msg==WM_VSCROLL){
				// Only the low word of WParam, which holds the scroll request code, is used.
				int wParamHI= unchecked((int)m.WParam.ToInt64());
				VScrollValues wParamLo=(VScrollValues)(wParamHI & 65535);
				try{
					_canUpdate=false;
					switch(wParamLo){
						case VScrollValues.SB_LINEUP:
							// Line steps use the base SmallChange, an int, in this control's own
							// long units.
							_value-=SmallChange;
							if(_value<_minimum){
								_value=_minimum;
							}
							break;
						case VScrollValues.SB_LINEDOWN:
							_value+=SmallChange;
							if(_value>_maximum){
								_value=_maximum;
							}
							break;
						case VScrollValues.SB_PAGEUP:
							_value-=_largeChange;
							if(_value<_minimum){
								_value=_minimum;
							}
							break;
						case VScrollValues.SB_PAGEDOWN:
							_value+=_largeChange;
							if(_value>_maximum){
								_value=_maximum;
							}
							break;
						case VScrollValues.SB_TOP:
							_value=_minimum;
							break;
						case VScrollValues.SB_BOTTOM:
							_value=_maximum;
							break;
						default:
							// Thumb track, thumb position and end scroll are left to the base;
							// OnValueChanged then converts the new base position back into _value.
							_canUpdate=true;
							break;
					}
				}finally{
					// The base still handles the message so the thumb moves and events fire;
					// _canUpdate stays false meanwhile, so the _value set above is not
					// overwritten.
					base.WndProc(ref m);
					if(!_canUpdate){
						base.Value=FromSelfToBase(_value);
					}
					_canUpdate=true;
				}
				return;
			}
			base.WndProc (ref m);
		}
	}


}
