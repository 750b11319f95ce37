// Every function the C# calls through IJSRuntime, written with browser built-ins only.
// (window.blazorCulture is defined in index.html.)

// ---- Persian dates (Intl's "persian" calendar) ----
const DAY = 86400000;
const persianFormat = new Intl.DateTimeFormat('en-u-ca-persian-nu-latn',
    { timeZone: 'UTC', year: 'numeric', month: 'numeric', day: 'numeric' });
const pad = n => String(n).padStart(2, '0');

function toPersian(t) {
    const p = {};
    for (const x of persianFormat.formatToParts(new Date(t))) p[x.type] = x.value;
    return [parseInt(p.year), +p.month, +p.day];
}

function fromPersian(y, m, d) {
    let t = Date.UTC(y + 621, 2, 18); // a few days before 1 Farvardin
    for (let i = 0; i < 10; i++, t += DAY) {
        const [, pm, pd] = toPersian(t);
        if (pm === 1 && pd === 1) break;
    }
    return t + ((m <= 6 ? (m - 1) * 31 : 186 + (m - 7) * 30) + d - 1) * DAY;
}

// "1403/1/1 9:5", "1403/01/01", "2024-03-21T09:05", "2024/03/21 09:05": years below 1700 are Persian.
function parseDate(s) {
    const m = /^\s*(\d{3,4})[\/-](\d{1,2})[\/-](\d{1,2})(?:[ T](\d{1,2}):(\d{1,2}))?/.exec(s || '');
    if (!m) return null;
    const y = +m[1], mo = +m[2], d = +m[3];
    return { t: y < 1700 ? fromPersian(y, mo, d) : Date.UTC(y, mo - 1, d), h: +(m[4] || 0), min: +(m[5] || 0) };
}

const isFa = () => (window.blazorCulture?.get() || 'fa-IR').startsWith('fa');

// Text the C# binder parses under its culture: Persian "1403/01/01 09:05" under fa-IR,
// Gregorian "2024/03/21 09:05" under en-US.
function dateText(p, withTime) {
    const g = new Date(p.t);
    const [y, m, d] = isFa() ? toPersian(p.t) : [g.getUTCFullYear(), g.getUTCMonth() + 1, g.getUTCDate()];
    return y + '/' + pad(m) + '/' + pad(d) + (withTime ? ' ' + pad(p.h) + ':' + pad(p.min) : '');
}

function nativeValue(p, type) {
    const date = new Date(p.t).toISOString().slice(0, 10);
    return type === 'date' ? date : date + 'T' + pad(p.h) + ':' + pad(p.min);
}

// The components render <span id=Id> (icon), a disabled <input data-name=Id-text> bound with
// onchange, and a hidden <input data-name=Id-date>. The hidden one becomes the native picker; a
// pick is written to the text box and a change event raised, which is how the C# reads it.
function pickerParts(id) {
    const icon = document.getElementById(id);
    if (!icon) return {};
    const box = icon.parentElement;
    return {
        icon,
        text: box.querySelector(`[data-name="${CSS.escape(id + '-text')}"]`),
        input: box.querySelector(`[data-name="${CSS.escape(id + '-date')}"]`)
    };
}

function initPicker(id, type) {
    const { icon, text, input } = pickerParts(id);
    if (!text || !input || input.type === type) return;
    input.type = type;
    input.style.display = '';
    text.style.display = 'none';
    const p = parseDate(text.value);
    if (p) input.value = nativeValue(p, type);
    icon.onclick = () => { try { input.showPicker(); } catch { input.focus(); } };
    input.addEventListener('change', () => {
        const v = parseDate(input.value);
        text.value = v ? dateText(v, type !== 'date') : '';
        text.dispatchEvent(new Event('change', { bubbles: true }));
    });
}

function DatePickerInit(id) { initPicker(id, 'date'); }
function DateTimePickerInit(id) { initPicker(id, 'datetime-local'); }

// DateTimePicker sends its value as Persian text "y/M/d H:m" after each render.
function SetValueDateTimePicker(id, value) {
    const { input } = pickerParts(id);
    const p = parseDate(value);
    if (input && p) input.value = nativeValue(p, input.type === 'date' ? 'date' : 'datetime-local');
}

// ---- Rich-text editor: an editable div in place of the textarea ----
const editors = {};

function LoadCKEditor() { }

function CKEditorInit(id, urlToPostImage, dotNetRef, lan) {
    const textarea = document.getElementById(id);
    if (!textarea) return;
    if (editors[id]) CKEditorDestroy(id);
    const send = () => dotNetRef.invokeMethodAsync('EditorDataChanged', area.innerHTML);
    const wrap = document.createElement('div');
    wrap.className = 'rich-editor';
    const bar = document.createElement('div');
    bar.className = 'rich-editor-bar';
    for (const [cmd, label] of [['bold', 'B'], ['italic', 'I'], ['underline', 'U'],
        ['insertUnorderedList', '•'], ['insertOrderedList', '1.']]) {
        const b = document.createElement('button');
        b.type = 'button';
        b.className = 'btn';
        b.textContent = label;
        b.onmousedown = e => { e.preventDefault(); document.execCommand(cmd); send(); };
        bar.appendChild(b);
    }
    const area = document.createElement('div');
    area.contentEditable = 'true';
    area.className = 'form-control rich-editor-area';
    area.dir = lan === 'fa' ? 'rtl' : 'ltr';
    area.innerHTML = textarea.value;
    area.addEventListener('input', send);
    wrap.append(bar, area);
    textarea.style.display = 'none';
    textarea.after(wrap);
    editors[id] = { wrap, dotNetRef };
}

function CKEditorDestroy(id) {
    const e = editors[id];
    if (!e) return;
    e.wrap.remove();
    try { e.dotNetRef.dispose(); } catch { }
    delete editors[id];
}

// ---- MultiSelectString: a native <select multiple> ----
function SetValueMultiSelectWithId(id, values) {
    const s = document.getElementById(id);
    if (!s) return;
    for (const o of s.options) o.selected = (values || []).includes(o.value);
}

function MultiSelectStartWithId(id, max) {
    const s = document.getElementById(id);
    if (!s) return;
    s.style.display = '';
    s.dataset.max = max ?? '';
}

// The selected values, or null when nothing is selected.
function GetValueMultiSelectWithId(id) {
    const s = document.getElementById(id);
    if (!s) return null;
    const values = [...s.selectedOptions].map(o => o.value);
    return values.length ? values : null;
}

// Inline onchange of the select: keeps at most Max picked, then raises change on the hidden
// "changed-" box so the component re-renders and reads the values.
function onChangeMultiSelect(id) {
    const s = document.getElementById(id);
    if (!s) return;
    const max = parseInt(s.dataset.max);
    if (max > 0) [...s.selectedOptions].slice(max).forEach(o => o.selected = false);
    const changed = document.getElementById('changed-' + id);
    if (!changed) return;
    changed.value = (GetValueMultiSelectWithId(id) || []).join('-');
    changed.dispatchEvent(new Event('change', { bubbles: true }));
}

// ---- Colour picker: the #colorpicker text box becomes a native colour input ----
function InitColorPicker() {
    const c = document.getElementById('colorpicker');
    if (c && c.type !== 'color') c.type = 'color';
}

function GetValueColorPicker() {
    const c = document.getElementById('colorpicker');
    return c ? c.value : null;
}

// ---- Messages: a dismissable box ----
function showMessage(lan, message, success) {
    const fa = lan === 'fa';
    const back = document.createElement('div');
    back.className = 'swal-backdrop';
    const box = document.createElement('div');
    box.className = 'swal-box ' + (success ? 'swal-success' : 'swal-error');
    box.setAttribute('role', 'alertdialog');
    box.dir = fa ? 'rtl' : 'ltr';
    const title = document.createElement('h3');
    title.textContent = success ? (fa ? 'موفق' : 'Success') : (fa ? 'خطا' : 'Error');
    const text = document.createElement('p');
    text.textContent = message ?? '';
    const ok = document.createElement('button');
    ok.type = 'button';
    ok.className = 'btn ' + (success ? 'btn-success' : 'btn-danger');
    ok.textContent = fa ? 'باشه' : 'OK';
    box.append(title, text, ok);
    back.appendChild(box);
    const close = () => back.remove();
    ok.onclick = close;
    back.onclick = e => { if (e.target === back) close(); };
    back.onkeydown = e => { if (e.key === 'Escape') close(); };
    document.body.appendChild(back);
    ok.focus();
}

function SwalError(lan, message) { showMessage(lan, message, false); }
function SwalSuccess(lan, message) { showMessage(lan, message, true); }

function SetInLocalStorage(key, value) { localStorage.setItem(key, value); }
function GetFromLocalStorage(key) { return localStorage.getItem(key); }

// ---- Files, printing, page ----
// bytes: a Uint8Array (byte[] over interop), a base64 string, or an array of numbers.
function DownloadFromByteArray(bytes, fileName, contentType) {
    if (typeof bytes === 'string') bytes = Uint8Array.from(atob(bytes), c => c.charCodeAt(0));
    else if (Array.isArray(bytes)) bytes = new Uint8Array(bytes);
    const url = URL.createObjectURL(new Blob([bytes], { type: contentType || 'application/octet-stream' }));
    const a = document.createElement('a');
    a.href = url;
    a.download = fileName || 'download';
    document.body.appendChild(a);
    a.click();
    a.remove();
    setTimeout(() => URL.revokeObjectURL(url), 1000);
}

function Print() { window.print(); }

function scrollToTop() { window.scrollTo({ top: 0, behavior: 'smooth' }); }

// Phone boxes stay plain inputs.
function TelInput() { }

// The admin dashboard's figures (api/v1/dashboard on the backend of appsettings.json, with the
// signed-in user's token) as plain bars in #echart, in place of its spinner; once a page.
async function LoadCharts() {
    const box = document.getElementById('echart');
    if (!box || box.dataset.loaded) return;
    box.dataset.loaded = '1';
    const api = (await (await fetch('appsettings.json')).json()).Url?.CoreApi || document.baseURI;
    const token = JSON.parse(localStorage.getItem('authToken') || 'null');
    const figures = await (await fetch(api.replace(/\/*$/, '/api/v1/dashboard'), { headers: { Authorization: 'Bearer ' + token } })).json();
    const max = Math.max(1, ...figures.map(f => f.value));
    box.style.height = '';
    box.replaceChildren(...figures.map(f => {
        const row = document.createElement('div');
        row.style.cssText = 'display:flex;align-items:center;gap:8px;margin:6px 0';
        const label = document.createElement('span');
        label.style.cssText = 'width:220px;flex:none';
        label.textContent = isFa() ? f.title_Fa : f.title_En;
        const bar = document.createElement('span');
        bar.style.cssText = `height:22px;background:#3699ff;border-radius:3px;width:${f.value / max * 60}%`;
        const value = document.createElement('b');
        value.textContent = f.value;
        row.append(label, bar, value);
        return row;
    }));
}

// MeetingsComponent renders its own slots; these only accept the calls.
function initializeAppointmentScheduler() { }
function showAvailableTimeSlots(day) { }
function updateReservedTimeSlots(slots) { }
