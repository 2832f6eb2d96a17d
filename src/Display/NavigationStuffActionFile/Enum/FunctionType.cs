/*
 * Function codes grouped in blocks at multiples of 1024: general functions from 0, arithmetic from
 * 1027 (1024 + 3), navigation from 3072 (3 × 1024) and setup from 4096 (4 × 1024). Inside each
 * block, members without an explicit value take the previous value plus one.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum FunctionType
    {
        /// <summary>
        /// Zero is the default of any enum, so an unset FunctionType reads as Choose_Function; the
        /// general block runs from 0 up to TOGGLE_BIT = 6.
        /// </summary>
        Choose_Function = 0,
        SET_VALUE,
        TERNARY_CONDITIONAL,
        FORCE,
        UNFORCE,
        GET_FORCE,
        /// <summary>
        /// Toggles the bit.
        /// </summary>
        TOGGLE_BIT,

        // ARITHMETIC -------------------------------------------------------------
        INCREMENT = 1027,
        /// <summary>
        /// This takes 1028, one past INCREMENT.
        /// </summary>
        DECREMENT,

        // NAVIGATION ------------------------------------------------------------
        GET_SELECTED_OBJECT = 3 * 1024,
        /// <summary>
        /// The navigation block counts on from 3072, so this is 3073 and SELECT_LAST_OBJECT is
        /// 3079.
        /// </summary>
        GET_SELECTED_OBJECT_DEFINITION,
        SELECT_PREVIOUS_OBJECT,
        SELECT_NEXT_OBJECT,
        EDIT_VALUE,
        IS_ALARM_ACTIVE,
        SELECT_FIRST_OBJECT,
        SELECT_LAST_OBJECT,

        // SETUP FUNCTION ----------------------------------------------------------
        SET_SYS_DATE = 4 * 1024,
        /// <summary>
        /// The setup block counts on from 4096, so INC_STRING_INDEX ends up at 4144. Inserting a
        /// member anywhere in the block changes the code of every member after it.
        /// </summary>
        GET_SYS_DATE,
        GET_SYS_YEAR,
        GET_SYS_MONTH,
        GET_SYS_DAY,
        GET_SYS_HOUR,
        GET_SYS_MINUTE,
        GET_SYS_SECOND,
        GET_SYS_AMPM_MARKER,
        DATE_TIME_FORMATTER,
        CHECK_PASSWORD,
        GET_CONTROLLER_STATE,
        KP_RUN,
        KP_STOP,
        KP_INIT,
        GET_LONG_DEC_DIGIT,
        GET_WORD_DEC_DIGIT,
        SET_SIGN,
        GET_LONG_HEX_DIGIT,
        DOES_INTERFACE_EXIST,
        LOAD_TMP_INTERFACE_CONF,
        GET_TMP_INTERFACE_PARAM,
        GET_IP_DIGIT,
        SET_TMP_INTERFACE_PARAM,
        SET_TMP_IP_PARAM,
        APPLY_INTERFACE_CONF,
        ALPHABETIC_INCREMENT,
        ALPHABETIC_DECREMENT,
        SUBSTRING,
        GET_CONTROLLER_INFORMATION,
        ADD_MONITORING,
        REMOVE_MONITORING,
        RESET_ALARM_HISTORY,
        GET_CONTRAST,
        SET_CONTRAST,
        SAVE_CONTRAST,
        GET_STANDBY,
        SET_STANDBY,
        SAVE_STANDBY,
        INFO_PAGE,
        ASK_CONFIRMATION,
        EXECUTE_CONFIRMATION,
        INC_LOOP,
        DEC_LOOP,
        INC_DIGIT_DEC,
        DEC_DIGIT_DEC,
        INC_DIGIT_HEX,
        DEC_DIGIT_HEX,

        /// <summary>
        /// The increment string index
        /// </summary>
        INC_STRING_INDEX,
    }
}
